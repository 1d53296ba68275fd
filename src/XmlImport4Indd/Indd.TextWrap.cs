/*
 * Applies the text wrap described by an XML node to an InDesign container. SetTextWrap reads the
 * "textwrappreferences" attribute, splits it into key/value pairs with GetParameters, converts the
 * inverse, mode, offset and side entries, and assigns them to the container's TextWrapPreferences.
 * UpdateContainer calls it last, after shape, border, colour, size and position are set.
 */
using System;
using System.Xml;

namespace XmlImport4Indd
{
    public partial class Indd:IDisposable
    {
 private void SetTextWrap(dynamic container, XmlNode node)
            {
                try
                {
                    string sTextWrapOptions = XML.GetAttribute("textwrappreferences", node);
                    // no wrap, return
                    if (string.IsNullOrEmpty(sTextWrapOptions))
                    {
                        return;
                    }

                    // GetParameters splits on ';' and then ':'. A pair without exactly one colon
                    // is dropped, and for a repeated key the first value wins:
                    // "inverse:1;inverse:0" gives inverse "1".
                    var dTextWrapOptions = this.GetParameters("textwrappreferences", node);

                    bool bInverse = false;
                    if (dTextWrapOptions.ContainsKey("inverse"))
                    {
                        // The value must be integer text. Any nonzero number gives true, and
                        // "true" throws a FormatException, which goes to the catch.
                        bInverse = Convert.ToBoolean(Convert.ToInt32((string)dTextWrapOptions["inverse"]));
                    }
                    InDesignServer.idTextWrapModes textWrapMode = InDesignServer.idTextWrapModes.idNone;
                    if (dTextWrapOptions.ContainsKey("textwrapmode"))
                    {
                        // Enum.Parse ignores case. An unknown name throws, so control jumps to the
                        // catch before any preference is assigned.
                        textWrapMode = (InDesignServer.idTextWrapModes)Enum.Parse(textWrapMode.GetType(), this.ConvertOption((string)dTextWrapOptions["textwrapmode"]), true);
                    }
                    string[] textWrapOffsets = new string[] { "0","0","0","0" };
                    if (dTextWrapOptions.ContainsKey("textwrapoffset"))
                    {
                        // Splitting "2-4-2-4" gives four strings. The count is not checked.
                        textWrapOffsets = (dTextWrapOptions["textwrapoffset"] as string).Split('-');
                    }
                    InDesignServer.idTextWrapSideOptions textWrapSide = InDesignServer.idTextWrapSideOptions.idBothSides;
                    if (dTextWrapOptions.ContainsKey("textwrapside"))
                    {
                        textWrapSide = (InDesignServer.idTextWrapSideOptions)Enum.Parse(textWrapSide.GetType(), this.ConvertOption((string)dTextWrapOptions["textwrapside"]), true);
                    }

                    // Parsing finishes before the first assignment, so a bad option leaves the
                    // container's wrap untouched.
                    container.TextWrapPreferences.Inverse=bInverse;
                    container.TextWrapPreferences.TextWrapMode = textWrapMode;
                    container.TextWrapPreferences.TextWrapOffset = textWrapOffsets;
                    container.TextWrapPreferences.TextWrapSide = textWrapSide;
                }
                catch (Exception e)
                {

                    Log.ErrorException(string.Format("Error while setting the text wrap of container : {0}", container.Id.ToString()), e);
                }

            }

}
}
