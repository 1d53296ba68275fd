using System;
using System.IO;
using System.Collections;
using System.Reflection;
using NLog;

namespace XmlImport4Indd
{
    class PlugIn
    {
        /// <summary>
        /// The logger
        /// </summary>
        private Logger log;

        /// <summary>
        /// The plug-ins loaded, by the file name of their assembly
        /// </summary>
        private Hashtable PlugIns { get; set; }
        /// <summary>
        /// The plug-ins loaded, in the order they were loaded
        /// </summary>
        private ArrayList PlugInsInLoadOrder { get; set; }

        /// <summary>
        /// Constructor of PlugIn
        /// </summary>
        /// <param name="logger">The logger</param>
        public PlugIn(Logger logger)
        {
            log = logger;
            PlugIns = new Hashtable();
            PlugInsInLoadOrder = new ArrayList();
        }

        /// <summary>
        /// Load all assembly named XI4I*.dll
        /// </summary>
        public void LoadPlugIns()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Uri uri = new Uri(path);
            string[] plugInNames = Directory.GetFiles(uri.LocalPath, "XI4I*.dll");
            
            foreach (string plugInName in plugInNames)
            {
                log.Info(String.Format("PlugIn {0} found", plugInName));
                try
                {
                    // Load in the new assembly
                    Assembly assembly = Assembly.LoadFrom(plugInName);
                    // Get all of the types inside the plug-in assembly
                    Type[] aTypes = assembly.GetTypes();
                    // Loop through each type
                    foreach (Type cType in aTypes)
                    {
                        // Check if this current type implements the IPlugIn interface (and this is not an interface)
                        if (cType.IsClass == true && cType.GetInterface("IPlugIn") != null &&
                            cType.GetInterface("IPlugIn").FullName == "XmlImport4Indd.IPlugIn")
                        {
                            // Create a new instance of the plug-in class (Note cType.FullName is the Namespace and the Type name)
                            if (!PlugIns.Contains(Path.GetFileName(plugInName)))
                                PlugIns.Add(Path.GetFileName(plugInName), (IPlugIn)assembly.CreateInstance(cType.FullName));
                            PlugInsInLoadOrder.Add((IPlugIn)assembly.CreateInstance(cType.FullName));
                        }
                    }
                }
                catch (Exception e)
                {
                    log.ErrorException("Error while loading the plugins: "+e.Message, e);
                }
            }
        }

        /// <summary>
        /// Set the assembly to be used
        /// </summary>
        /// <param name="plugInName">The name of assembly</param>
        /// <returns>The loaded plug-in, or null</returns>
        public IPlugIn SetPlugIn(string plugInName)
        {
            IPlugIn cPlugIn = null;
            if (PlugIns.Contains(plugInName))
            {
                cPlugIn = (IPlugIn) PlugIns[plugInName];
                if (cPlugIn.OnLoadPlugIn())
                {
                    log.Info("Plugin loaded");
                }
                else
                {
                    cPlugIn = null;
                    log.Error("The plugIn could not be loaded because it return False OnLoad");
                }
            }
            return cPlugIn;
        }

        /// <summary>
        /// To use when their is only one assembly
        /// </summary>
        /// <returns>The loaded plug-in, or null</returns>
        public IPlugIn SetFirstPlugIn()
        {
            IPlugIn cPlugIn = null;
            if (PlugInsInLoadOrder.Count > 0)
            {
                cPlugIn = (IPlugIn)PlugInsInLoadOrder[0];
                if (cPlugIn.OnLoadPlugIn())
                {
                    log.Info("Plugin loaded");
                }
                else
                {
                    cPlugIn = null;
                    log.Error("The plugIn could not be loaded because it return False OnLoad");
                }
            }
            return cPlugIn;
        }
    }
}
