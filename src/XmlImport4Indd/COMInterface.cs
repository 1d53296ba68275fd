/*
 * Finds which interface from the interop assembly holding _Application a COM object supports.
 * LoadInterfaces must run first to fill the shared interface list. GetTypeOfComObject then queries
 * the object's IUnknown for each listed GUID and returns the first match.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;
using InDesign = InDesignServer;

namespace XmlImport4Indd
{
    class COMInterface
    {
        /// <summary>
        /// Interface types in the order GetTypes returned them; until LoadInterfaces fills it,
        /// GetTypeOfComObject finds nothing and returns null.
        /// </summary>
        private ArrayList _interfaces = new ArrayList();

        /// <summary>
        /// Binds to the server registered under the moniker: on Windows through COM, elsewhere the
        /// object that the running server registered with AppDomain.CurrentDomain.SetData.
        /// </summary>
        public static object BindToMoniker(string monikerName)
        {
            if (OperatingSystem.IsWindows())
            {
                return Marshal.BindToMoniker(monikerName);
            }
            object application = AppDomain.CurrentDomain.GetData(monikerName);
            if (application == null)
            {
                // MK_E_UNAVAILABLE, as COM answers when no object is registered under the name
                throw new COMException("Operation unavailable: " + monikerName, unchecked((int)0x800401E3));
            }
            return application;
        }

        ~COMInterface()
        {
            _interfaces = null;
        }

        public void LoadInterfaces()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(InDesign._Application));

            ArrayList types;            
            types = new ArrayList();                    
            types.AddRange(assembly.GetTypes());

            foreach (Type type in types)
            {                
                if (type.IsInterface) 
                {
                    _interfaces.Add(type);
                }
            }
        }
        /// <summary>
        /// When the object supports several listed interfaces, the one earliest in _interfaces
        /// wins.
        /// </summary>
        public Type GetTypeOfComObject(object o_COM)
        {
            IntPtr punk;
            IntPtr pdisp;

            Type foundType = null;
            
            punk = Marshal.GetIUnknownForObject(o_COM);
            if (punk == IntPtr.Zero) 
            {
                return null; 
            }


            Guid iid;

            foreach (Type type in _interfaces)
            {
                iid = type.GUID;                
                // The returned HRESULT is ignored; a failed query leaves pdisp as IntPtr.Zero,
                // which the test below checks.
                Marshal.QueryInterface(punk, ref iid, out pdisp);
                        
                if (pdisp != IntPtr.Zero) 
                { 
                    // A successful query adds a reference, released at once because only the type
                    // is kept.
                    Marshal.Release(pdisp);
                    foundType = type;
                    break;
                }
            }
            // Balances GetIUnknownForObject on both the match and no-match paths.
            Marshal.Release(punk);
            return foundType;
        }        
    }
}
