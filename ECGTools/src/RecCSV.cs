using System;
using System.IO;
using System.Text;

namespace ECGTools
{
    public class RecCSV
    {

        public RecCSV()
        {
        }

        /**
         * Copy a ECG data by at most minutes of length, -1 results in all data available
         */
        public byte[] copyECGwithMac(string src, string dest, int sps, string delimiter, int minutes)
        {
            try
            {
                // For example, 5 minutes at 100 samples per second gives 30,000 values.
                int numValues = minutes * 60 * sps; // We are using only one column. So in total it equals to minutes * 60 * sps.
                MacOutputStream destMac = null;

                using (StreamReader sr = new StreamReader(src))
                {
                    String line;
                    line = sr.ReadLine(); // Read the first and only line. Which contains all the data.

                    string[] columns = line.Split(new string[] { delimiter }, StringSplitOptions.None);
                    // Zero or negative minutes or a count beyond the available values means copying
                    // everything.
                    if (numValues > columns.Length || numValues <= 0) 
                        numValues = columns.Length;

                    using (StreamWriter mywriter = new StreamWriter(dest, false, Encoding.GetEncoding("ISO-8859-1")))
                    {
                        for (int i = 0; i < numValues - 1; i++)
                        {
                            mywriter.Write(columns[i] + ", ");
                        }
                            mywriter.Write(columns[numValues - 1]);
                    }
                    // The MAC is taken over the written file, read back from disk after the writer
                    // has been closed.
                    destMac = new MacOutputStream(new FileStream(dest, FileMode.OpenOrCreate, FileAccess.Read));
                }

                return destMac.hash();
            }
            catch (Exception e)
            {
               throw e;
            }
        }
    }
}
