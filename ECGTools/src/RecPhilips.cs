using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ECGTools
{
    public class RecPhilips
    {
        /// <summary>
        /// Reads "key,value" lines into a dictionary; text after a second comma is dropped and a
        /// line without a comma gets an empty value.
        /// </summary>
        public static Dictionary<string, string> getPDIProperties(string filename) {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            using (StreamReader br = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read), Encoding.UTF8)) {
                String line = string.Empty;
                while ((line = br.ReadLine()) != null) {
                    String[] split = line.Split(',');
                    // String.Split never returns null or an empty array, so this branch does not
                    // run; an empty line yields key "". A repeated key keeps its last value.
                    if (split == null || split.Length == 0) {
                        continue;
                    } else if (split.Length == 1) properties[split [0]] = "";
                    else properties[split [0]] = split [1];
                }
            }

            return properties;
        }

        public RecPhilips()
        {
        }
    }
}
