using System;
using System.Collections.Generic;
using System.Xml;
using XmlImport4Indd;

namespace XI4I.Recorder
{
    /// <summary>A plug-in that records the hooks called, and answers, rewrites or throws as the test says.</summary>
    public class Recorder : IPlugIn
    {
        public static readonly List<string> Calls = new List<string>();
        public static readonly Dictionary<string, bool> Answers = new Dictionary<string, bool>();
        public static readonly Dictionary<string, string> Rewrites = new Dictionary<string, string>();
        public static readonly Dictionary<string, Exception> Throws = new Dictionary<string, Exception>();
        public static bool Refuse;
        public static object LastHost;

        public static void Reset()
        {
            Calls.Clear();
            Answers.Clear();
            Rewrites.Clear();
            Throws.Clear();
            Refuse = false;
            LastHost = null;
        }

        private static bool Hook(string name)
        {
            Calls.Add(name);
            if (Throws.TryGetValue(name, out var exception))
                throw exception;
            return !Answers.TryGetValue(name, out bool answer) || answer;
        }

        private static bool Hook(string name, ref string value)
        {
            bool answer = Hook(name);
            if (Rewrites.TryGetValue(name, out string rewrite))
                value = rewrite;
            return answer;
        }

        public object Host { set => LastHost = value; }
        public bool OnLoadPlugIn() => !Refuse;
        public bool Before_LoadTemplate(ref string fileName) => Hook(nameof(Before_LoadTemplate), ref fileName);
        public void After_LoadTemplate(string fileName, object document) => Hook(nameof(After_LoadTemplate));
        public bool Before_ImportXML(ref string xmlFileName) => Hook(nameof(Before_ImportXML), ref xmlFileName);
        public void After_ImportXML(XmlDocument xmlDoc, object document) => Hook(nameof(After_ImportXML));
        public bool Before_ImportStory(object currentStory, XmlNode currentXmlNode) => Hook(nameof(Before_ImportStory));
        public void After_ImportStory(object currentStory, XmlNode currentXmlNode) => Hook(nameof(After_ImportStory));
        public bool Before_ImportImage(ref string source, object container, XmlNode currentXmlNode) => Hook(nameof(Before_ImportImage), ref source);
        public void After_ImportImage(object container, object image, XmlNode currentXmlNode) => Hook(nameof(After_ImportImage));
        public bool Before_InsertNewImage(ref string source, ref object insertionPoint, XmlNode currentXmlNode) => Hook(nameof(Before_InsertNewImage), ref source);
        public void After_InsertNewImage(ref object insertionPoint, object container, object image, XmlNode currentXmlNode) => Hook(nameof(After_InsertNewImage));
        public bool Before_InsertNewTextFrame(ref object insertionPoint, XmlNode currentXmlNode) => Hook(nameof(Before_InsertNewTextFrame));
        public void After_InsertNewTextFrame(ref object insertionPoint, object container, XmlNode currentXmlNode) => Hook(nameof(After_InsertNewTextFrame));
        public bool Before_InsertCharacter(ref object insertionPoint, object container, XmlNode currentXmlNode) => Hook(nameof(Before_InsertCharacter));
        public void After_InsertCharacter(ref object insertionPoint, object container, XmlNode currentXmlNode) => Hook(nameof(After_InsertCharacter));
        public bool Before_InsertTable(ref object insertionPoint, object container, XmlNode currentXmlNode) => Hook(nameof(Before_InsertTable));
        public void After_InsertTable(ref object insertionPoint, object container, XmlNode currentXmlNode) => Hook(nameof(After_InsertTable));
        public bool Before_ImportExternalItems(ref string fileName) => Hook(nameof(Before_ImportExternalItems), ref fileName);
        public void After_ImportExternalItems(object items) => Hook(nameof(After_ImportExternalItems));
        public bool Before_ImportReserve(ref string source, XmlNode xmlNode) => Hook(nameof(Before_ImportReserve), ref source);
        public void After_ImportReserve(object container, object image, XmlNode xmlNode) => Hook(nameof(After_ImportReserve));
        public bool Before_ImportExternalIndd(object document) => Hook(nameof(Before_ImportExternalIndd));
        public void After_ImportExternalIndd(object document) => Hook(nameof(After_ImportExternalIndd));
        public bool Before_MountDocument_Book(object book, ref string documentPath, ref string tocStyle) => Hook(nameof(Before_MountDocument_Book), ref tocStyle);
        public void After_MountDocument_Book(object book) => Hook(nameof(After_MountDocument_Book));
        public bool Before_UpdateToc_Book(object book, object document, ref string tocStyle) => Hook(nameof(Before_UpdateToc_Book), ref tocStyle);
        public void After_UpdateToc_Book(object book, object document, object tocStyle, object story) => Hook(nameof(After_UpdateToc_Book));
    }
}
