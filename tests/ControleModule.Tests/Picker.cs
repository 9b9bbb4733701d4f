/*
 * Stands in for the storage provider of every window in the tests: CreateProvider returns this
 * same object for each top level, and OpenFilePickerAsync wraps each path in the static Files as a
 * picked file. An empty Files gives an empty list, which the OpenFileDialog stub reports as a
 * cancelled choice. The other pickers and lookups throw NotSupportedException, so a test that
 * reaches one fails at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Platform;
using Avalonia.Platform.Storage;

namespace ControleModule.Tests
{
    /// <summary>
    /// The file picker of every window in the tests: it answers with the paths in Files, as the
    /// user's choice would; with none it is a cancelled picker.
    /// </summary>
    public class Picker : IStorageProviderFactory, IStorageProvider
    {
        /// <summary>
        /// Static and shared by every window, so a test sets it just before a click and empties it
        /// in its finally block.
        /// </summary>
        public static string[] Files = Array.Empty<string>();

        public IStorageProvider CreateProvider(TopLevel topLevel) => this;

        public bool CanOpen => true;
        public bool CanSave => false;
        public bool CanPickFolder => false;

        /// <summary>
        /// The options are ignored: filters are not applied, so a .txt path reaches the program's
        /// own format check.
        /// </summary>
        public Task<IReadOnlyList<IStorageFile>> OpenFilePickerAsync(FilePickerOpenOptions options) =>
            Task.FromResult<IReadOnlyList<IStorageFile>>(Files.Select(f => (IStorageFile)new File(f)).ToList());

        public Task<OpenFilePickerResult> OpenFilePickerWithResultAsync(FilePickerOpenOptions options) => throw new NotSupportedException();
        public Task<IStorageFile> SaveFilePickerAsync(FilePickerSaveOptions options) => throw new NotSupportedException();
        public Task<SaveFilePickerResult> SaveFilePickerWithResultAsync(FilePickerSaveOptions options) => throw new NotSupportedException();
        /// <summary>
        /// Folder picking is not supported here, so a test cannot go through the folder dialog.
        /// </summary>
        public Task<IReadOnlyList<IStorageFolder>> OpenFolderPickerAsync(FolderPickerOpenOptions options) => throw new NotSupportedException();
        public Task<IStorageBookmarkFile> OpenFileBookmarkAsync(string bookmark) => throw new NotSupportedException();
        public Task<IStorageBookmarkFolder> OpenFolderBookmarkAsync(string bookmark) => throw new NotSupportedException();
        public Task<IStorageFile> TryGetFileFromPathAsync(Uri filePath) => throw new NotSupportedException();
        /// <summary>
        /// The OpenFolderDialog stub calls this when its Directory is set, so that path throws in
        /// the tests.
        /// </summary>
        public Task<IStorageFolder> TryGetFolderFromPathAsync(Uri folderPath) => throw new NotSupportedException();
        public Task<IStorageFolder> TryGetWellKnownFolderAsync(WellKnownFolder wellKnownFolder) => throw new NotSupportedException();

        /// <summary>
        /// The path must be absolute, because new Uri throws UriFormatException on a relative one;
        /// the tests build their paths from the temp folder.
        /// </summary>
        private class File(string path) : IStorageFile
        {
            /// <summary>
            /// Derived from the path alone; the file does not have to exist.
            /// </summary>
            public string Name => System.IO.Path.GetFileName(path);
            public Uri Path => new Uri(path);
            public bool CanBookmark => false;
            public Task<StorageItemProperties> GetBasicPropertiesAsync() => throw new NotSupportedException();
            public Task<string> SaveBookmarkAsync() => throw new NotSupportedException();
            public Task<IStorageFolder> GetParentAsync() => throw new NotSupportedException();
            public Task DeleteAsync() => throw new NotSupportedException();
            public Task<IStorageItem> MoveAsync(IStorageFolder destination) => throw new NotSupportedException();
            public Task<Stream> OpenReadAsync() => throw new NotSupportedException();
            public Task<Stream> OpenWriteAsync() => throw new NotSupportedException();
            public void Dispose() { }
        }
    }
}
