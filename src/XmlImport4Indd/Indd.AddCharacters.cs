/*
 * Appends the text and inline formatting of one XML character run to the end of a story through
 * InDesign Server insertion points. It walks the run's children. Text and entity-reference nodes
 * are written at the story's last insertion point, after the current FormatStyle flags have been
 * turned into font style, skew, underline, stroke and position settings. The u, i, b, sup and sub
 * elements set a flag, recurse into their children, then mark the flag unactivated so that later
 * text resets it. Text, char and special-character insertions are each wrapped in the plugin's
 * Before_InsertCharacter and After_InsertCharacter hooks when a plugin is set, and anchor elements
 * are handed to AddAnchor.
 */
using System;
using System.Xml;
using NLog;
using NLog.Targets;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// containerText is only passed on to StoryOf, AddAnchor and the plugin hooks. format
        /// travels into every nested call, so a flag set by an enclosing u, i, b, sup or sub is
        /// still set while that element's children are written. For example, in
        /// &lt;i&gt;&lt;b&gt;x&lt;/b&gt;&lt;/i&gt; the text x is reached with Italic and Bold both
        /// activated.
        /// </summary>
        private void AddCharacters(object containerText, XmlNode charNode, FormatStyle format)
        {
            InDesignServer.InsertionPoint textInsertionPoint;
            foreach (XmlNode node in charNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.EntityReference)
                {
                    // The last insertion point is fetched again for every text node, so each node
                    // is appended after whatever the previous node or a plugin inserted.
                    textInsertionPoint = StoryOf(containerText).InsertionPoints.LastItem();
                    // Each format block below acts only on activated or unactivated. For any other
                    // status, the insertion point's property is left as it is.
                    if (format.Italic == FormatStyle.Status.activated)
                    {
                        try
                        {
                            // The current FontStyle is read into format.ItalicStyle and written
                            // back. If either access throws, the catch slants the text with
                            // format.ItalicSkew instead.
                            format.ItalicStyle = textInsertionPoint.FontStyle;
                            textInsertionPoint.FontStyle = format.ItalicStyle;
                        }
                        catch
                        {
                            Log.Info("Italic font not found : using skew");
                            textInsertionPoint.Skew = format.ItalicSkew;
                        } // La mise en italique fonctionne seulement si la fonte italique est installée sur le système
                    }
                    else if (format.Italic == FormatStyle.Status.unactivated)
                    {
                        // Both FontStyle and Skew are reset from format. This resets text after an
                        // i element whether the activated branch changed the font style or fell
                        // back to skew.
                        textInsertionPoint.FontStyle = format.ItalicStyle;
                        textInsertionPoint.Skew = format.ItalicSkew;
                    }
                    // Both underline branches assign the same format.UnderlineStyle. They differ
                    // only in the log line they write.
                    if (format.Underline == FormatStyle.Status.activated)
                    {
                        textInsertionPoint.Underline = format.UnderlineStyle;
                        Log.Info("Start Undeline: " + node.Value);
                    }
                    else if (format.Underline == FormatStyle.Status.unactivated)
                    {
                        textInsertionPoint.Underline = format.UnderlineStyle; 
                        Log.Info("End Underline: " + node.Value);
                    }
                    if (format.Bold == FormatStyle.Status.activated)
                    {
                        try
                        {
                            // StrokeWeight is saved before the font style so the unactivated
                            // branch has a value to restore. If reading StrokeWeight itself
                            // throws, format.StrokeWeight keeps whatever it held before, and the
                            // fallback doubles that value.
                            format.StrokeWeight = textInsertionPoint.StrokeWeight;
                            format.BoldStyle = textInsertionPoint.FontStyle;
                            textInsertionPoint.FontStyle = format.BoldStyle;
                        }
                        catch
                        {
                            // La mise en gras fonctionne seulement si la fonte gras est installée sur le système
                            // Sinon on simule le gras on augmetant l'épaisseur du trait
                            Log.Info("Bold font not found : using default StrokeWeight");
                            textInsertionPoint.OverprintStroke = true;
                            // In the fallback, a saved weight of 0.5 is written back as 1, with
                            // overprint turned on for the stroke.
                            textInsertionPoint.StrokeWeight = format.StrokeWeight * 2;
                        }
                    }
                    else if (format.Bold == FormatStyle.Status.unactivated)
                    {
                        // While Bold stays unactivated, every later text node at this level
                        // repeats this reset. Only another b element sets the flag to activated
                        // again.
                        textInsertionPoint.FontStyle = format.BoldStyle;
                        // Reset StrokeWeight
                        textInsertionPoint.StrokeWeight = format.StrokeWeight;
                    }
                    if (format.Superscript == FormatStyle.Status.activated)
                    {
                        textInsertionPoint.Position = format.SuperscriptStyle;
                    }
                    else if (format.Superscript == FormatStyle.Status.unactivated)
                    {
                        textInsertionPoint.Position = format.SuperscriptStyle;
                    }
                    // Superscript and subscript both write Position, and this subscript block runs
                    // second. When both flags are set for the same node, the subscript value is
                    // the one kept.
                    if (format.Subscript == FormatStyle.Status.activated)
                    {
                        textInsertionPoint.Position = format.SubscriptStyle;
                    }
                    else if (format.Subscript == FormatStyle.Status.unactivated)
                    {
                        textInsertionPoint.Position = format.SubscriptStyle;
                    }

                    bool sendCharacter = true;
                    if (PlugIn != null)
                    {
                        // If the plugin does not implement the hook, this is logged and ignored
                        // and sendCharacter stays true. Any other exception is logged and rethrown
                        // out of AddCharacters.
                        try
                        {
                            // The insertion point goes through a dynamic local because the hook
                            // takes it by ref. Whatever the plugin leaves there, possibly a
                            // different insertion point, is what receives Contents.
                            dynamic _insertionPoint = textInsertionPoint;
                            sendCharacter = PlugIn.Before_InsertCharacter(ref _insertionPoint, containerText, node);
                            textInsertionPoint = _insertionPoint;
                        }
                        catch (NotImplementedException e1)
                        {
                            Log.ErrorException("The method Before_InsertCharacter is not implemented", e1);
                        }
                        catch (Exception e)
                        {
                            Log.ErrorException("Error in plugin for the method Before_InsertCharacter", e);
                            sendCharacter = false;
                            throw e;
                        }
                    }
                    // A false return from Before_InsertCharacter skips only the write. The
                    // formatting already applied to the insertion point stays, and the After hook
                    // still runs.
                    if (sendCharacter)
                    {
                        textInsertionPoint.Contents = FormatNodeValue(node.Value);
                    }
                    // After_InsertCharacter runs even when the Before hook declined the write, and
                    // it receives the insertion point the Before hook may have replaced.
                    if(PlugIn != null)
                    {
                        try
                        {
                            dynamic _insertionPoint = textInsertionPoint;
                            PlugIn.After_InsertCharacter(ref _insertionPoint, containerText, node);
                            textInsertionPoint = _insertionPoint;
                        }
                        catch (NotImplementedException e2)
                        {
                            Log.ErrorException("The method After_InsertCharacter is not implemented", e2);
                        }
                        catch (Exception e3)
                        {
                            Log.ErrorException("Error in plugin for the method After_InsertCharacter", e3);
                            throw e3;
                        }
                    }
                    // Text and entity-reference nodes stop here, so only other node kinds reach
                    // the switch. CDATA sections are not written as text; they reach the default
                    // branch under their #cdata-section name.
                    continue;
                }
                switch (node.Name)
                {
                    // The pattern is flag, recurse, then mark unactivated; the earlier status is
                    // not restored. With <b>a<b>c</b>d</b>, the inner b leaves Bold unactivated,
                    // so d is written with the bold reset applied.
                    case "u":
                        format.Underline = FormatStyle.Status.activated;
                        AddCharacters(containerText, node, format);

                        format.Underline = FormatStyle.Status.unactivated;
                        break;
                    case "i":
                        format.Italic = FormatStyle.Status.activated;
                        AddCharacters(containerText, node, format);
                        format.Italic = FormatStyle.Status.unactivated;
                        break;
                    case "b":
                        format.Bold = FormatStyle.Status.activated;
                        AddCharacters(containerText, node, format);
                        format.Bold = FormatStyle.Status.unactivated;
                        break;
                    case "sup":
                        format.Superscript = FormatStyle.Status.activated;
                        AddCharacters(containerText, node, format);
                        format.Superscript = FormatStyle.Status.unactivated;
                        break;
                    case "sub":
                        format.Subscript = FormatStyle.Status.activated;
                        AddCharacters(containerText, node, format);
                        format.Subscript = FormatStyle.Status.unactivated;
                        break;
                    // The unicode attribute is written wrapped in angle brackets, so unicode="X"
                    // gives the text <X>. A null or empty attribute inserts nothing and calls
                    // neither hook.
                    case "char":
                        string unicode = XML.GetAttribute("unicode", node);
                        if (!string.IsNullOrEmpty(unicode))
                        {
                            // Unlike text nodes, char and special-character insertions do not
                            // apply the FormatStyle flags to their insertion point.
                            InDesignServer.InsertionPoint insertionPoint = StoryOf(containerText).InsertionPoints.LastItem();
                            bool sendCharacterChar = true;
                            if (PlugIn != null)
                            {
                                try
                                {
                                    dynamic _insertionPoint = insertionPoint;
                                    sendCharacterChar = PlugIn.Before_InsertCharacter(ref _insertionPoint, containerText, node);
                                    insertionPoint = _insertionPoint;
                                }
                                catch (NotImplementedException e1)
                                {
                                    Log.ErrorException("The method Before_InsertCharacter is not implemented", e1);
                                }
                                catch (Exception e)
                                {
                                    Log.ErrorException("Error in plugin for the method Before_InsertCharacter", e);
                                    sendCharacterChar = false;
                                    throw e;
                                }
                            }
                            if (sendCharacterChar)
                            {
                                insertionPoint.Contents = string.Format("<{0}>", unicode);
                            }
                            if (PlugIn != null)
                            {
                                try
                                {
                                    dynamic _insertionPoint = insertionPoint;
                                    PlugIn.After_InsertCharacter(ref _insertionPoint, containerText, node);
                                    insertionPoint = _insertionPoint;
                                }
                                catch (NotImplementedException e2)
                                {
                                    Log.ErrorException("The method After_InsertCharacter is not implemented", e2);
                                }
                                catch (Exception e3)
                                {
                                    Log.ErrorException("Error in plugin for the method After_InsertCharacter", e3);
                                    throw e3;
                                }
                            }
                        }
                        break;
                    case "anchor":
                        AddAnchor(containerText, node, format);
                        break;
                    default:
                        string charName = node.Name;
                        // idEnSpace only supplies the enum type for Enum.Parse. It is inserted
                        // only if the parsed name itself resolves to it.
                        var oSpecialCharType = InDesignServer.idSpecialCharacters.idEnSpace;
                        try
                        {
                            // The element name goes through ConvertOption and is then matched
                            // case-insensitively against idSpecialCharacters names. A name with no
                            // match throws ArgumentException, so the element is logged and
                            // skipped, and its children are never visited.
                            oSpecialCharType = (InDesignServer.idSpecialCharacters)Enum.Parse(oSpecialCharType.GetType(), ConvertOption(charName), true);
                            InDesignServer.InsertionPoint insertionPoint = StoryOf(containerText).InsertionPoints.LastItem();
                            bool sendCharacterSpecial = true;
                            if (PlugIn != null)
                            {
                                try
                                {
                                    dynamic _insertionPoint = insertionPoint;
                                    sendCharacterSpecial = PlugIn.Before_InsertCharacter(ref _insertionPoint, containerText, node);
                                    insertionPoint = _insertionPoint;
                                }
                                catch (NotImplementedException e1)
                                {
                                    Log.ErrorException("The method Before_InsertCharacter is not implemented", e1);
                                }
                                catch (Exception e)
                                {
                                    Log.ErrorException("Error in plugin for the method Before_InsertCharacter", e);
                                    sendCharacterSpecial = false;
                                    throw e;
                                }
                            }
                            if (sendCharacterSpecial)
                            {
                                // Contents receives the enum value itself, passed as a VARIANT
                                // rather than as a string.
                                insertionPoint.Contents = oSpecialCharType;
                            }                                
                            if (PlugIn != null)
                            {
                                try
                                {
                                    dynamic _insertionPoint = insertionPoint;
                                    PlugIn.After_InsertCharacter(ref _insertionPoint, containerText, node);
                                    insertionPoint = _insertionPoint;
                                }
                                catch (NotImplementedException e2)
                                {
                                    Log.ErrorException("The method After_InsertCharacter is not implemented", e2);
                                }
                                catch (Exception e3)
                                {
                                    Log.ErrorException("Error in plugin for the method After_InsertCharacter", e3);
                                    throw e3;
                                }
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // This catch also receives an ArgumentException rethrown by either
                            // plugin hook above. Such a plugin error is logged here instead of
                            // propagating.
                            Log.ErrorException("Error whil adding a special character", ex);
                        }
                        break;
                }
            }
        }
    }
}
