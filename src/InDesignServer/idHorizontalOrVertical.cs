/*
 * Two-way orientation choice, passed to the server as its integer value.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idHorizontalOrVertical
    {
        idHorizontal = 1752134266,
        idVertical = 1986359924,
    }
}
