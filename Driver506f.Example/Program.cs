using System;
using System.ComponentModel;
using System.IO;

namespace Driver506f.Example
{
    /// <summary>
    /// Unpacks the driver package for this machine, says when its installer could not run, and
    /// lists what was unpacked.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            try
            {
                Installer.Install();
            }
            catch (Win32Exception e)
            {
                Console.WriteLine("The driver installer did not run: " + e.Message);
            }

            foreach (string file in Directory.GetFiles(Path.GetTempPath() + "506fFirmwareUpdateDriverInstall"))
            {
                Console.WriteLine(file);
                Console.WriteLine(File.ReadAllText(file).Trim());
            }
        }
    }
}
