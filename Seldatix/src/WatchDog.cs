/*
 * Builds a SQLite connection string from the file name given to the constructor, and lets callers
 * read or replace it through ConnectionString.
 */
using CsvHelper;
using CsvHelper.Configuration;
using RestSharp;
using System;
using System.Data.SQLite;
using System.Dynamic;
using Seldatix;

namespace Seldatix
{
    public class WatchDog
    {
        private string _file = null;
        private string _connstring = null;

        public string ConnectionString
        {
            get
            {
                return _connstring;
            }
            set
            {
                // Replacing the string leaves _file unchanged.
                _connstring = value;
            }
        }

        public void tes()
        {
           
        }

        public WatchDog(string filename)
        {
            _file = filename;
            _connstring = "Data Source = " + _file + ";PRAGMA journal_mode=WAL; Version = 3;";
        }
    }
}
