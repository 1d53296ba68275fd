/*
 * Looks up paragraph and character styles by name through the document's style groups. When the
 * name is empty or not found, it falls back to the document's first style of that kind. Each
 * getter calls a recursive search that checks one level's own styles before descending into its
 * groups.
 */
using InDesignServer;
using NLog;
using System;
using System.Net.Sockets;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private ParagraphStyle GetParagraphStyle(String paragraphStyle)
        {
            if (!String.IsNullOrEmpty(paragraphStyle))
            {
                // Names compare exactly and case-sensitively. The first match wins, with the top
                // level checked first and then groups depth-first in collection order.
                var style = GetParagraphStyles(paragraphStyle, this.Document);
                if (style != null)
                {
                    return style;
                }
            }
            // InDesign collections start at 1, so this is the document's first paragraph style.
            return (ParagraphStyle)this.Document.ParagraphStyles[1];
        }
        private ParagraphStyle GetParagraphStyles(String paragraphStyle, dynamic group)
        {
            for (int i = 1; i <= group.ParagraphStyles.Count; i++)
            {
                var style = (ParagraphStyle)group.ParagraphStyles[i];
                if (String.Equals(style.Name, paragraphStyle))
                {
                    return style;
                }
            }
            // Groups are searched only after none of this level's styles match. Null means there
            // was no match at this level or below.
            for (int j = 1; j <= group.ParagraphStyleGroups.Count; j++)
            {
                var subGroup = (ParagraphStyleGroup)group.ParagraphStyleGroups[j];
                var style = GetParagraphStyles(paragraphStyle, subGroup);
                if (style != null)
                {
                    return style;
                }
            }
            return null;
        }

        private CharacterStyle GetCharacterStyle(String characterStyle)
        {
            if (!String.IsNullOrEmpty(characterStyle))
            {
                var style = GetCharacterStyles(characterStyle, this.Document);
                if (style != null)
                {
                    return style;
                }
            }
            // Same fallback rule as for paragraph styles.
            return (CharacterStyle)this.Document.CharacterStyles[1];
        }
        private CharacterStyle GetCharacterStyles(String characterStyle, dynamic group)
        {
            for (int i = 1; i <= group.CharacterStyles.Count; i++)
            {
                var style = (CharacterStyle)group.CharacterStyles[i];
                if (String.Equals(style.Name, characterStyle))
                {
                    return style;
                }
            }
            for (int j = 1; j <= group.CharacterStyleGroups.Count; j++)
            {
                var subGroup = (CharacterStyleGroup)group.CharacterStyleGroups[j];
                var style = GetCharacterStyles(characterStyle, subGroup);
                if (style != null)
                {
                    return style;
                }
            }
            return null;
        }
    }
}
