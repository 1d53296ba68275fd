namespace InDesignServer
{
    using System.Runtime.InteropServices;

    // Type-library ids not available: no ComImport, Guid or DispId (see README).
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Assets : System.Collections.IEnumerable
    {
        int Count { get; }

        dynamic this[object Index] { get; }
    }
}
