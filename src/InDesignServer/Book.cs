namespace InDesignServer
{
    using System.Runtime.InteropServices;

    // Type-library ids not available: no ComImport, Guid or DispId (see README).
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Book
    {
        BookContents BookContents { get; }

        void Close(idSaveOptions Saving, object SavingIn = null, object Version = null, bool ForceSave = false);
    }
}
