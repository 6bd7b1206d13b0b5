/*
 * Reads and writes recently-used lists stored in the settings XML file. Each list is one node,
 * addressed by XPath, whose text holds the entries joined by '|', so an entry must not contain '|'
 * itself. Every method loads the file from disk, and every change is saved at once, with no
 * caching between calls. AddToMRU and RemoveFromMRUs read the node, edit the split list and pass
 * it to SaveMRUs, which joins it back and writes the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace TubeTracker
{
    class MRU
    {
        public static List<string> GetMRUFiles()
        {
            string settingsfile = AppGlobals.GetSettingsFile();
            XmlDocument doc = new XmlDocument();
            doc.Load(settingsfile);
            // RemoveEmptyEntries below drops blank pieces from a value such as "a||b", and an
            // empty node returns an empty list.
            var mrus = doc.CreateNavigator().SelectSingleNode("/settings/mru").Value;
            if (mrus.Length > 0)
            {
                return mrus.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else
            {
                return new List<string>();
            }

        }

        public static string GetAllTag(string GridNod)
        {
            string settingsfile = AppGlobals.GetSettingsFile();
            XmlDocument doc = new XmlDocument();
            doc.Load(settingsfile);
            // Returns the node's inner XML, or null when the XPath matches nothing.
            return doc.CreateNavigator().SelectSingleNode(GridNod)?.InnerXml;            

        }

        /// <summary>
        /// The duplicate check reads the given node. New names go to the end. An existing name
        /// returns true without writing.
        /// </summary>
        public static bool AddToMRU(string node, string filename)
        {

            if (!IsFileInMRU(filename, node))
            {
                string settingsfile = AppGlobals.GetSettingsFile();
                XmlDocument doc = new XmlDocument();
                doc.Load(settingsfile);
                var mrus = doc.CreateNavigator().SelectSingleNode(node).Value;
                List<string> mrulist = new List<string>();
                if (mrus.Length > 0)
                {
                    mrulist = mrus.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                mrulist.Add(filename);
                return SaveMRUs(mrulist, node);


            }
            return true;
        }
        /// <summary>
        /// Overwrites the node's whole text with the given value; unlike the list methods, it
        /// neither splits nor joins anything.
        /// </summary>
        public static bool AddToNode(string node, string size)
        {
            string settingsfile = AppGlobals.GetSettingsFile();
            XmlDocument doc = new XmlDocument();
            doc.Load(settingsfile);
            string nodename = size;
            doc.CreateNavigator().SelectSingleNode(node).SetValue(nodename);
            doc.Save(settingsfile);
            return true;

        }
        public static bool SaveMRUs(List<string> MRUs, string node)
        {
            string settingsfile = AppGlobals.GetSettingsFile();
            XmlDocument doc = new XmlDocument();

            doc.Load(settingsfile);
            string mrulist = "";
            foreach (var MRU in MRUs)
            {
                    // For example, ["a.db", "b.db"] builds "a.db|b.db|", and the trailing
                    // separator is trimmed next. An empty list writes an empty node.
                    mrulist = mrulist + MRU + "|";
                
            }
            if(mrulist.Length>0)
            {
                mrulist = mrulist.Remove(mrulist.Length - 1);
            }
            doc.CreateNavigator().SelectSingleNode(node).SetValue(mrulist);
            doc.Save(settingsfile);

            return true;
        }

        public static bool RemoveFromMRUs(string node, string MRU)
        {
            string settingsfile = AppGlobals.GetSettingsFile();
            XmlDocument doc = new XmlDocument();

            doc.Load(settingsfile);
            var MRUs = doc.CreateNavigator().SelectSingleNode(node).Value;
            List<string> mrulist = new List<string>();
            List<string> newmrus = new List<string>();
            if (MRUs.Length > 0)
            {
                 mrulist = MRUs.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                foreach (var mru in mrulist)
                {
                    // The comparison is exact and case-sensitive, and every matching entry is
                    // dropped, not just the first. The file is rewritten even when nothing
                    // matched.
                    if (mru != MRU)
                    {
                        newmrus.Add(mru);                       
                    }
                }
            }
            
            return SaveMRUs(newmrus,node);

        }

        /// <summary>
        /// Null or empty returns false without reading the file. The name must equal one whole
        /// entry of the node's list.
        /// </summary>
        public static bool IsFileInMRU(string MRU, string node = "/settings/mru")
        {
            if (!string.IsNullOrEmpty(MRU))
            {
                string settingsfile = AppGlobals.GetSettingsFile();
                XmlDocument doc = new XmlDocument();
                doc.Load(settingsfile);
                var MRUs = doc.CreateNavigator().SelectSingleNode(node).Value;
                if (MRUs.Length > 0)
                {


                    // The match is case-sensitive, so "A.db" is not found in "a.db|b.db". Split
                    // keeps empty pieces here, but they cannot match because MRU is non-empty.
                    if (MRUs.Split('|').Contains(MRU))
                    {
                        return true;
                    }
                    return false;


                }
                return false;
            }
            return false;
        }
    }
}
