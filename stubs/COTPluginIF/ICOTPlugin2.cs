// Stand-in for the plug-in interface assembly of the scanning application that loads this
// plug-in; that application is not available here. It declares exactly the members that
// SFTCOTPlugin implements in its "COTPlugin Interface Members" region, and nothing else.
using System;

namespace COTPluginIF
{
    public interface ICOTPlugin2
    {
        int Connect();
        int Disconnect();
        int SetLanguageID(ushort LanguageID);
        int CreateID(ref Guid newid);
        int DeleteID(Guid id);
        int CopyID(Guid srcid, ref Guid dstid);
        int ShowSetting(Guid id, IntPtr hWindow);
        int ShowCommonSetting(IntPtr hWindow);
        int IsSupportedFileType(string Extention, ref bool bEnable);
        int Execute(Guid id, string filelist, bool bfiledelete, IntPtr hWindow);
        int SettingsSummary(Guid id, ref string Text);
        int Import(string folderPath);
        int Export(string folderPath);
        int ShowLinkButton(Guid id, ref bool bShow);
        int LinkLabel(Guid id, ref string Text);
        int ClickedLinkButton(Guid id);
        string Name { get; }
        string Title { get; }
        string Description { get; }
        string Version { get; }
        string Icon { get; }
        bool ShowSettingButton { get; }
        bool ShowCommonSettingButton { get; }
        bool IsExecutable { get; }
        bool ShowSettingsSummary { get; }
        bool ShowFileNameSetting { get; }
        bool ShowFileTypeSetting { get; }
    }
}
