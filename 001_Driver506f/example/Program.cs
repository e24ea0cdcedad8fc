using System;
using System.IO;

namespace Driver506f.Example
{
    /// <summary>
    /// Unpacks the driver package for this machine and lists what was unpacked.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Installer.Install();

            foreach (string file in Directory.GetFiles(Path.GetTempPath() + "506fFirmwareUpdateDriverInstall"))
            {
                Console.WriteLine(file);
                Console.WriteLine(File.ReadAllText(file).Trim());
            }
        }
    }
}
