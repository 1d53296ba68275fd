namespace InDesignServer
{
    using System.Runtime.InteropServices;

    // Type-library ids not available: no ComImport, Guid or DispId (see README).
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CharacterStyleGroup
    {
    }
}
