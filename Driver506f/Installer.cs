/*
 * Extracts the embedded setup files that match the machine's processor width into a temp folder,
 * then runs the extracted installer program with elevation and waits for it to exit. Install first
 * reads the processor identifier through the registry helpers, then writes each matching manifest
 * resource to disk through CopyResource, and only then starts the process. The folder is reused on
 * later runs, since CreateDirectory does nothing when it already exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Driver506f {
  public sealed class Installer {
    const string HARDWARE_ID = @"USB\VID_06A3&PID_506F";
    static readonly Guid CLASS_GUID = new Guid(@"{745a17a0-74d3-11d0-b6fe-00a0c90f57da}");

    public Installer()
    {
    }
    public static void Install()
    {
      // GetTempPath ends with a separator, so this names a folder directly under the temp
      // directory.
      string tempDir = Path.GetTempPath() + "506fFirmwareUpdateDriverInstall";

      // Every failure, including a refused elevation prompt, reaches the caller, so callers can
      // tell whether setup ran.
      try {
        bool Is64 = Is64BitReg();

        Directory.CreateDirectory(tempDir);

        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        foreach (var resource in executingAssembly.GetManifestResourceNames())
        {
          // Resources are chosen by substring in their names; a name containing neither "64bit"
          // nor "32bit" is never copied.
          if (Is64 && resource.Contains("64bit"))
          {
             CopyResource(executingAssembly, resource, tempDir);
          }
          else if (!Is64 && resource.Contains("32bit"))
          {
             CopyResource(executingAssembly, resource, tempDir);
          }
        }

        Process process = new Process()
        {
          StartInfo = {
            RedirectStandardOutput = false,
            FileName = tempDir + "\\dpinst",
            UseShellExecute = true,
            Verb = "runas"
          }
         };

        using (process)
        {
          process.Start();
          // to emulate synchronous made, just wait for process end.
          process.WaitForExit();
        }
      }
      catch(Exception)
      {
        throw;
      }
    }

    private static void CopyResource(Assembly asm, string resourceName, string folder)
    {
      using (var stream = asm.GetManifestResourceStream(resourceName)) {
        // Only the last two dot-separated parts are kept, so a resource named
        // "Root.64bit.setup.inf" is written as "setup.inf"; a name without any dot would index -1
        // and throw.
        var sourceFileNames = resourceName.Split('.');


        var outputfile= sourceFileNames[sourceFileNames.Length - 2] + "." + sourceFileNames[sourceFileNames.Length - 1];
        using(Stream file = File.Create(folder + "\\" + outputfile))
        {
          // The whole resource is held in memory, sized by the stream's length.
          var bytes = new byte[stream.Length];
          stream.Read(bytes,0,bytes.Length);
          file.Write(bytes,0,bytes.Length);
        }
      }
    }

    static bool Is64BitReg()
    {
      bool ret = false;

      object value;
      RegistryValueKind type;

      using(RegistryKey key = HKLM_OpenKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0"
        , false))
      if(GetValue(key , "Identifier" , out value , out type) &&
        type == RegistryValueKind.String)
      {
        string str = value as string;
        if(str != null)
        {
          // Any processor identifier that does not start with "x86" is taken as 64-bit; a missing
          // key, value or non-string value leaves the result false, so 32-bit files are chosen.
          ret = !str.StartsWith("x86");
        }
      }

      return ret;
    }


    #region Registry

    static RegistryKey HKLM_OpenKey(string key, bool writable)
    {

      // Trimming backslashes at both ends lets callers pass paths such as "\HARDWARE\...".
      key = key.Trim(new[] {'\\'});


      // The writable path opens or creates the key; the read-only path returns null when the key
      // is absent.
      return writable ? Registry.LocalMachine.CreateSubKey(key) : Registry.LocalMachine.OpenSubKey(key);


    }

    static bool GetValue(RegistryKey key, string name, out object value,
      out RegistryValueKind type)
    {
      type = RegistryValueKind.Unknown;
      value = null;
      // A missing key yields false, a null value and the Unknown kind.
      if( key == null )
        return false;
      value = key.GetValue(name);


      if( value == null )
        return false;
      // The kind is read only after the value is known to exist.
      type = key.GetValueKind(name);

      return true;
    }
    #endregion
  }
}
