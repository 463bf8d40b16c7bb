using System.Windows.Media;

namespace Core.Classes
{
    public class Cheat
    {
        public string? File_Sha256 { get; set; }
        public string? File_SignatureName { get; set; }
        public string? CheatName { get; set; }
    }

    /// <summary>
    /// One drive in the manual search list. The list is refreshed by hand, so no change
    /// notification is needed.
    /// </summary>
    public class DevicesLogical
    {
        public ImageSource? Icon { get; set; }
        public ImageSource? Choose { get; set; }
        public string? VolumeName { get; set; }
        public string VolumeLink { get; set; } = "";
    }

    public class DatabaseData
    {
        public List<Cheat>? FilesHashes { get; set; }
        public List<FileName>? FilesNames { get; set; }
        public List<FileExtension>? FilesExtensions { get; set; }
        public List<FileIcon>? FilesIcons { get; set; }
    }

    public class FileName
    {
        public string Name { get; set; } = "";
    }

    public class FileExtension
    {
        public string Extension { get; set; } = "";
    }

    public class FileIcon
    {
        public string Icon { get; set; } = "";
    }

    /// <summary>
    /// Name is who gave the ban. A ban of a program rather than of the user has no dates.
    /// </summary>
    public class Ban
    {
        public string? Name { get; set; }
        public string? DateStart { get; set; }
        public string? DateEnd { get; set; }
        public string? Reason { get; set; }
    }
}
