namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idHorizontalAlignment")]
    public enum idHorizontalAlignment
    {
        idRightAlign = 1919379572,
        idLeftAlign = 1818584692,
        idCenterAlign = 1667591796,
        idTextAlign = 1954046316,
    }
}
