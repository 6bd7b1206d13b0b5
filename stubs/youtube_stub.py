#!/usr/bin/env python3
"""Stand-in for the outside web servers TubeTracker and Seldatix call: the YouTube Data API v3
(videos, channels, playlistItems, search), YouTube channel pages with their "Related channels"
module, and Google result pages (results, and the related searches of tbs=clue:1).

Standard library only. It listens on 127.0.0.1 (port STUB_PORT, default 8765) and reads
stubs/data.json on every request, so every answer is computed from that file: matching,
ordering and paging in pages of maxResults (at most 50) with nextPageToken. As the API does, it
refuses a request without "part".

Point the code at it with YT_BASE_URL=http://127.0.0.1:8765/youtube/v3/,
YT_PAGE_URL=http://127.0.0.1:8765/ and
URL_GOOG_CLUE='http://127.0.0.1:8765/search?hl=[lang]&gl=[loc]&tbs=clue:1&q=[keyword]'.
"""
import html
import json
import os
import re
from collections import Counter
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote_plus, urlparse

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json")


def words(text):
    return set(re.findall(r"[a-z0-9]+", text.lower()))


def video_words(video):
    return words(video["title"] + " " + " ".join(video.get("tags", [])))


def channel_words(data, channel):
    text = channel["title"] + " " + " ".join(channel.get("topics", []))
    for video in data["videos"]:
        if video["channelId"] == channel["id"]:
            text += " " + " ".join(video.get("tags", []))
    return words(text)


def ranked(items, score):
    """Items with a positive score, best first, then by views, then by id."""
    scored = [(score(item), item) for item in items]
    scored = [s for s in scored if s[0] > 0]
    scored.sort(key=lambda s: (-s[0], -s[1].get("viewCount", 0), s[1]["id"]))
    return [item for _, item in scored]


def search_videos(data, query, region=None):
    """Videos matching the query, best first; a region keeps the videos shown there (a video
    without a list of regions shows everywhere)."""
    wanted = words(query)
    found = ranked(data["videos"], lambda v: len(wanted & video_words(v)))
    if region:
        found = [v for v in found if region.upper() in v.get("regions", [region.upper()])]
    return found


def channel_by(data, key):
    for channel in data["channels"]:
        if key in (channel["id"], channel.get("username")):
            return channel
    return None


def thumbnails(base, key):
    return {size: {"url": "%svi/%s/%s.jpg" % (base, key, size)} for size in ("default", "medium", "high")}


def video_resource(data, base, video, parts):
    channel = channel_by(data, video["channelId"])
    item = {"kind": "youtube#video", "id": video["id"]}
    if "snippet" in parts:
        item["snippet"] = {"publishedAt": video["publishedAt"], "channelId": video["channelId"],
                           "title": video["title"], "description": video["description"],
                           "thumbnails": thumbnails(base, video["id"]), "channelTitle": channel["title"],
                           "tags": video.get("tags", [])}
    if "statistics" in parts:
        item["statistics"] = {k: str(video[k]) for k in
                              ("viewCount", "likeCount", "dislikeCount", "favoriteCount", "commentCount")}
    return item


def channel_resource(data, base, channel, parts):
    item = {"kind": "youtube#channel", "id": channel["id"]}
    if "snippet" in parts:
        item["snippet"] = {"title": channel["title"], "description": channel["title"],
                           "publishedAt": channel["publishedAt"], "thumbnails": thumbnails(base, channel["id"])}
    if "statistics" in parts:
        item["statistics"] = {"viewCount": str(channel["viewCount"]), "commentCount": "0",
                              "subscriberCount": str(channel["subscriberCount"]),
                              "hiddenSubscriberCount": False, "videoCount": str(channel["videoCount"])}
    if "contentDetails" in parts:
        item["contentDetails"] = {"relatedPlaylists": {"uploads": "UU" + channel["id"][2:]}}
    if "topicDetails" in parts:
        item["topicDetails"] = {"topicCategories": ["https://en.wikipedia.org/wiki/" + t for t in channel.get("topics", [])]}
    return item


def page(items, args):
    """One page of at most maxResults (5 when absent, 50 at most); the token is the offset."""
    size = min(int(args.get("maxResults", "5")), 50)
    token = args.get("pageToken", "").strip()
    start = int(token) if token.isdigit() else 0
    body = {"pageInfo": {"totalResults": len(items), "resultsPerPage": size}, "items": items[start:start + size]}
    if start + size < len(items):
        body["nextPageToken"] = str(start + size)
    return body


def api(data, base, name, args):
    parts = args.get("part", "").split(",")
    if name == "videos":
        ids = [i for i in args.get("id", "").split(",") if i]
        found = [v for i in ids for v in data["videos"] if v["id"] == i]
        return {"kind": "youtube#videoListResponse",
                "items": [video_resource(data, base, v, parts) for v in found]}
    if name == "channels":
        key = args.get("id") or args.get("forUsername") or ""
        found = [c for c in data["channels"] if key in (c["id"], c.get("username"))]
        if "forUsername" in args and "id" not in args:
            found = [c for c in found if c.get("username") == key]
        return {"kind": "youtube#channelListResponse", "pageInfo": {"totalResults": len(found), "resultsPerPage": 5},
                "items": [channel_resource(data, base, c, parts) for c in found]}
    if name == "playlistItems":
        playlist = args.get("playlistId", "")
        found = [v for v in data["videos"] if "UU" + v["channelId"][2:] == playlist]
        found.sort(key=lambda v: v["publishedAt"], reverse=True)
        body = page(found, args)
        body["items"] = [{"kind": "youtube#playlistItem", "snippet": {
            "publishedAt": v["publishedAt"], "title": v["title"], "thumbnails": thumbnails(base, v["id"]),
            "resourceId": {"kind": "youtube#video", "videoId": v["id"]}}} for v in body["items"]]
        return body
    if name == "search":
        if args.get("type") == "channel":
            wanted = words(args.get("q", ""))
            found = ranked(data["channels"], lambda c: len(wanted & channel_words(data, c)))
            body = page(found, args)
            body["items"] = [{"kind": "youtube#searchResult", "id": {"kind": "youtube#channel", "channelId": c["id"]},
                              "snippet": {"channelId": c["id"], "title": c["title"], "publishedAt": c["publishedAt"],
                                          "thumbnails": thumbnails(base, c["id"])}} for c in body["items"]]
            return body
        if args.get("relatedToVideoId"):
            origin = [v for v in data["videos"] if v["id"] == args["relatedToVideoId"]]
            wanted = video_words(origin[0]) if origin else set()
            found = ranked([v for v in data["videos"] if v["id"] != args["relatedToVideoId"]],
                           lambda v: len(wanted & video_words(v)))
        else:
            found = search_videos(data, args.get("q", ""), args.get("regionCode"))
        body = page(found, args)
        body["items"] = [{"kind": "youtube#searchResult", "id": {"kind": "youtube#video", "videoId": v["id"]},
                          "snippet": video_resource(data, base, v, ["snippet"])["snippet"]} for v in body["items"]]
        return body
    return None


def channel_page(data, key):
    channel = channel_by(data, key)
    if channel is None:
        return None
    links = []
    for related in channel.get("related", []):
        other = channel_by(data, related)
        if other is not None:
            href = "/channel/" + other["id"] if related.startswith("UC") else "/user/" + related
            links.append('<li><a class="yt-uix-tile-link" href="%s">%s</a></li>' % (href, html.escape(other["title"])))
    featured = ['<li><a class="yt-uix-tile-link" href="/channel/%s">%s</a></li>' % (c["id"], html.escape(c["title"]))
                for c in data["channels"] if c["id"] != channel["id"] and c["id"] not in channel.get("related", [])]
    return ("<html><head><title>%s - YouTube</title></head><body><h1>%s</h1>"
            '<div class="branded-page-related-channels"><h2 class="branded-page-module-title">Featured channels</h2><ul>%s</ul></div>'
            '<div class="branded-page-related-channels"><h2 class="branded-page-module-title">Related channels</h2><ul>%s</ul></div>'
            "</body></html>") % (html.escape(channel["title"]), html.escape(channel["title"]), "".join(featured), "".join(links))


def google_page(data, args):
    query = args.get("q", "")
    found = search_videos(data, query)
    if "clue" in args.get("tbs", ""):
        tags = Counter(t for v in found for t in v.get("tags", []) if t.lower() != query.lower())
        related = sorted(tags, key=lambda t: (-tags[t], t))
        body = '<div id="brs"><h3>Searches related to %s</h3>%s</div>' % (html.escape(query), "".join(
            '<p><a href="/search?q=%s">%s</a></p>' % (quote_plus(t), html.escape(t)) for t in related))
    else:
        body = "".join('<div class="g"><a href="https://www.youtube.com/watch?v=%s"><h3>%s</h3></a></div>'
                       % (v["id"], html.escape(v["title"])) for v in found[:100])
    return "<html><head><title>%s - Google Search</title></head><body>%s</body></html>" % (html.escape(query), body)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        with open(DATA, encoding="utf-8") as f:
            data = json.load(f)
        url = urlparse(self.path)
        args = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        base = "http://%s/" % self.headers.get("Host", "127.0.0.1")
        body, kind = None, "text/html; charset=utf-8"
        status = 200
        if url.path.startswith("/youtube/v3/"):
            if "part" in args:
                answer = api(data, base, url.path[len("/youtube/v3/"):], args)
            else:
                answer, status = {"error": {"code": 400, "message": "Required parameter: part"}}, 400
            if answer is not None:
                body, kind = json.dumps(answer), "application/json; charset=utf-8"
        elif url.path.startswith(("/channel/", "/user/")):
            body = channel_page(data, url.path.split("/")[2])
        elif url.path == "/search":
            body = google_page(data, args)
        self.send_response(status if body is not None else 404)
        body = (body if body is not None else '{"error": {"code": 404, "message": "Not Found"}}').encode("utf-8")
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(os.environ.get("STUB_PORT", "8765"))), Handler).serve_forever()
