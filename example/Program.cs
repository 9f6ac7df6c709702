using System;
using System.IO;
using EvergraceLauncher;

namespace Example
{
    /// <summary>
    /// Loads the ini of the folder given (the executable's folder when none is), saves it back
    /// and prints the file that it wrote.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : AppContext.BaseDirectory;
            string path = AppConfig.ConfigFilePath(folder);
            AppConfig config = AppConfig.Load(path);
            config.Save(path);
            Console.Write(File.ReadAllText(path));
        }
    }
}
