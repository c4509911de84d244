// Plain stand-in for AmiBroker's COM automation object "Broker.Application" (Mono has no COM).
// It keeps a database as a folder: Import appends each quote line of a file to <DatabasePath>/<symbol>.txt
// (the symbol is the line's first field), so an import can be read back; SaveDatabase writes saved.txt
// into a loaded database.
// Like AmiBroker, a format file given by name is looked up in the Formats folder beside the program.
using System;
using System.IO;

namespace Broker
{
    public class Application
    {
        public string DatabasePath { get; private set; }

        public Application()
        {
            DatabasePath = "";
        }

        public void LoadDatabase(string path)
        {
            Directory.CreateDirectory(path);
            DatabasePath = path;
        }

        public int Import(int type, string file, string formatFile)
        {
            string formatPath = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "Formats", formatFile);
            if (!File.Exists(formatPath))
            {
                throw new FileNotFoundException("Format file not found", formatPath);
            }

            int count = 0;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim() == "")
                {
                    continue;
                }
                string symbol = line.Split(',')[0].Trim();
                File.AppendAllText(Path.Combine(DatabasePath, symbol + ".txt"), line + Environment.NewLine);
                count = count + 1;
            }
            return count;
        }

        public void RefreshAll()
        {
        }

        public void SaveDatabase()
        {
            if (DatabasePath != "")
                File.WriteAllText(Path.Combine(DatabasePath, "saved.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
