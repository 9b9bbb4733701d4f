// Stand-in for the file and folder dialogs of Avalonia 11 (OpenFileDialog, FileDialogFilter,
// OpenFolderDialog), which Avalonia 12 no longer has: they hand on to the window's StorageProvider.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;

namespace Avalonia.Controls
{
    public class FileDialogFilter
    {
        public string? Name { get; set; }
        /// <summary>Patterns such as "*.xml".</summary>
        public List<string> Extensions { get; set; } = new List<string>();
    }

    public class OpenFileDialog
    {
        public List<FileDialogFilter> Filters { get; set; } = new List<FileDialogFilter>();
        public bool AllowMultiple { get; set; }

        /// <summary>The chosen files' paths, or null when the dialog was cancelled.</summary>
        public async Task<string[]?> ShowAsync(Window parent)
        {
            var files = await parent.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
            {
                AllowMultiple = AllowMultiple,
                FileTypeFilter = Filters.Select(f => new FilePickerFileType(f.Name) { Patterns = f.Extensions }).ToList()
            });
            return files.Count == 0 ? null : files.Select(f => f.TryGetLocalPath()!).ToArray();
        }
    }

    public class OpenFolderDialog
    {
        public string? Directory { get; set; }

        /// <summary>The chosen folder's path, or null when the dialog was cancelled.</summary>
        public async Task<string?> ShowAsync(Window parent)
        {
            var folders = await parent.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions
            {
                SuggestedStartLocation = Directory == null ? null : await parent.StorageProvider.TryGetFolderFromPathAsync(Directory)
            });
            return folders.Count == 0 ? null : folders[0].TryGetLocalPath();
        }
    }
}
