// Example host: it does the part of the scanning application that loads this plug-in (that
// application is not available here). It creates the real SFTCOTPlugin, holds it as the
// COTPluginIF.ICOTPlugin2 interface, and maps one command to one interface call, printing the
// returned code and any ref value. The commands that take a window pass a hidden, screen-sized
// window of the host's own, as the scanning application passes its main window: the dialogs
// centre on it, and Mono's MessageBox fails on an owner that is not a window of this process,
// such as IntPtr.Zero.
using System;
using System.Windows.Forms;
using COTPluginIF;

namespace PluginHost
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            ICOTPlugin2 plugin = new SFTCOTPlugin.SFTCOTPlugin();
            IntPtr HostWindow() => new Form { Bounds = Screen.PrimaryScreen.Bounds }.Handle;
            Guid id = Guid.Empty;
            string text = null;
            bool flag = false;
            int result;

            switch (args.Length > 0 ? args[0] : "")
            {
                case "info":
                    Console.WriteLine($"Name: {plugin.Name}\nTitle: {plugin.Title}\nDescription: {plugin.Description}\nVersion: {plugin.Version}\nIcon: {plugin.Icon}");
                    Console.WriteLine($"ShowSettingButton: {plugin.ShowSettingButton}\nShowCommonSettingButton: {plugin.ShowCommonSettingButton}\nIsExecutable: {plugin.IsExecutable}");
                    Console.WriteLine($"ShowSettingsSummary: {plugin.ShowSettingsSummary}\nShowFileNameSetting: {plugin.ShowFileNameSetting}\nShowFileTypeSetting: {plugin.ShowFileTypeSetting}");
                    Console.WriteLine($"Connect: {plugin.Connect()}\nSetLanguageID: {plugin.SetLanguageID(1033)}\nDisconnect: {plugin.Disconnect()}");
                    Console.WriteLine($"IsSupportedFileType(pdf): {plugin.IsSupportedFileType("pdf", ref flag)} {flag}");
                    Console.WriteLine($"ShowLinkButton: {plugin.ShowLinkButton(id, ref flag)} {flag}\nLinkLabel: {plugin.LinkLabel(id, ref text)} {text}\nClickedLinkButton: {plugin.ClickedLinkButton(id)}");
                    return 0;
                case "create":
                    result = plugin.CreateID(ref id);
                    text = id.ToString();
                    break;
                case "setting":
                    result = plugin.ShowSetting(new Guid(args[1]), HostWindow());
                    break;
                case "common":
                    result = plugin.ShowCommonSetting(HostWindow());
                    break;
                case "summary":
                    result = plugin.SettingsSummary(new Guid(args[1]), ref text);
                    break;
                case "copy":
                    result = plugin.CopyID(new Guid(args[1]), ref id);
                    text = id.ToString();
                    break;
                case "delete":
                    result = plugin.DeleteID(new Guid(args[1]));
                    break;
                case "execute":
                    result = plugin.Execute(new Guid(args[1]), args[2], args.Length > 3 && args[3] == "delete", HostWindow());
                    break;
                case "export":
                    result = plugin.Export(args[1]);
                    break;
                case "import":
                    result = plugin.Import(args[1]);
                    break;
                default:
                    Console.WriteLine("PluginHost info | create | setting ID | common | summary ID | copy ID | delete ID | execute ID LISTFILE [delete] | export FOLDER | import FOLDER");
                    return 1;
            }

            Console.WriteLine(result);
            if (text != null)
            {
                Console.WriteLine(text);
            }
            return result == 0 ? 0 : 1;
        }
    }
}
