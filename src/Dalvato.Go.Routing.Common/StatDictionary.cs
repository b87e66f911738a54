/*
 * Groups distinct items under keys, counts how many keys each item appears under, and lists each
 * key's items. AddItem builds the map, GetReport turns it into a two-section text, and SaveReport
 * writes that text to a file as ASCII.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
{
    public class StatDictionary<K, T>
    {
        //dizionario delle frequenze
        Dictionary<K, List<T>> _archive = new Dictionary<K, List<T>>();

        public void AddItem(K key, T item)
        {
            if (!_archive.ContainsKey(key)) { _archive.Add(key, new List<T>()); }
            var list = _archive[key];
            // A duplicate item under the same key is dropped, so each list holds distinct items.
            if (!list.Contains(item)) { list.Add(item); }
        }

        public int GetKeyCount()
        {
            // Values.Count equals the number of keys.
            return _archive.Values.Count;
        }

        public Dictionary<T, int> GetItemCounts()
        {
            var results = new Dictionary<T, int>();
            // Lists hold no duplicates, so each count is the number of keys an item appears under.
            // For example, X added under a, under b and again under a counts as 2.
            foreach (var values in _archive.Values)
                foreach (T item in values)
                {
                    if (!results.ContainsKey(item)) { results.Add(item, 0); }
                    results[item]++;
                }
            return results;
        }

        public String GetReport()
        {
            //SECTION1
            string report = "##SECTION1 - STATS\r\n\r\n";
            report += String.Format("{0} Items\r\n\r\n", GetKeyCount());
            foreach (var pair in GetItemCounts())
                report += String.Format("{0} - {1}\r\n", pair.Value, pair.Key);

            //SECTION2
            report += "##SECTION2 - DETAIL\r\n\r\n";
            int index = 1;
            // Keys are numbered from 1 in the order the dictionary enumerates them, and each key's
            // items follow with a blank line after.
            foreach (var key in _archive.Keys)
            {
                report += String.Format("[{0}][{1}]\r\n", index++, key);
                foreach (var item in _archive[key])
                    report += String.Format("{0}\r\n", item);
                report += "\r\n";
            }

            return report;
        }

        public void SaveReport(string filename)
        {
            byte[] bytes = StringHelper.CutStringToASCII(GetReport());
            // FileMode.Create makes a new file or overwrites an existing one.
            FileStream stream = File.Open(filename, FileMode.Create);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
        }
    }
}
