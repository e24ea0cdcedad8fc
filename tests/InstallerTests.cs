/*
 * Tests that the driver installer unpacks files matching the processor's word size and reports
 * when it cannot unpack. Each run sets the processor identifier in the registry and clears the
 * unpack folder before calling Install, so the assertions see only files from that run. Writing
 * under the local machine hive needs administrator rights.
 */
using System.ComponentModel;
using System.IO;
using Driver506f;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class InstallerTests
    {
        const string CPU_KEY = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
        static readonly string s_unpacked = Path.GetTempPath() + "506fFirmwareUpdateDriverInstall";

        [Theory]
        [InlineData("Intel64 Family 6 Model 158", "64-bit")]
        [InlineData("Intel64 Family 6 Model 86 Stepping 2", "64-bit")]
        [InlineData("x86 Family 6 Model 158", "32-bit")]
        public void InstallUnpacksTheFilesForTheProcessorWordSize(string identifier, string expected)
        {
            using (RegistryKey cpu = Registry.LocalMachine.CreateSubKey(CPU_KEY))
            {
                // An identifier starting with Intel64 should give the 64-bit files and one
                // starting with x86 the 32-bit files.
                cpu.SetValue("Identifier", identifier);
            }
            if (Directory.Exists(s_unpacked))
            {
                Directory.Delete(s_unpacked, true);
            }

            try
            {
                // Unpacking happens before the installer is started, so the files can be checked
                // even when the start fails.
                Installer.Install();
            }
            catch (Win32Exception)
            {
                // The placeholder installer cannot start here; the files are unpacked before it.
            }
            finally
            {
                // Runs even if Install throws something else, so the identifier written by this
                // test is not left behind.
                Registry.LocalMachine.DeleteSubKeyTree(CPU_KEY);
            }

            Assert.Contains(expected, File.ReadAllText(Path.Combine(s_unpacked, "dpinst.exe")));
            Assert.Contains(expected, File.ReadAllText(Path.Combine(s_unpacked, "driver.inf")));
        }

        [Fact]
        public void InstallReportsThatItCouldNotUnpack()
        {
            if (Directory.Exists(s_unpacked))
            {
                Directory.Delete(s_unpacked, true);
            }
            // A file at the folder's path stops the folder from being created, which Install must
            // report as an IOException.
            File.WriteAllText(s_unpacked, "a file where the folder goes");

            try
            {
                Assert.Throws<IOException>(() => Installer.Install());
            }
            finally
            {
                File.Delete(s_unpacked);
            }
        }
    }
}
