using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ABCC_Config;

/// <summary>
/// The configuration tool's part: opens the dialog for the module named on the command line in a
/// project folder, then prints the tags the dialog gives (name, data type, access right, comment).
/// Usage: ConfigToolExample.exe ModuleName [ProjectFolder]
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string projectPath = args.Length > 1 ? args[1] : Environment.CurrentDirectory;
        string infPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ABCC_Config.inf");
        using (MainConfigForm form = new MainConfigForm(infPath, projectPath, args[0]))
        {
            form.ShowDialog();
            ArrayList names = new ArrayList();
            List<string> types = new List<string>();
            List<short> accessRights = new List<short>();
            List<string> comments = new List<string>();
            form.GetTagParameter(names, types, accessRights, comments);
            for (int i = 0; i < names.Count; i++)
                Console.WriteLine(names[i] + "\t" + types[i] + "\t" + accessRights[i] + "\t" + comments[i]);
        }
    }
}
