/*
 * Holds tri-state character formatting flags and turns each into a value for InDesign Server text
 * properties. Each derived getter returns its formatting value when the flag is activated,
 * otherwise a neutral or stored fallback. Reading a getter also resets any flag that is not
 * activated, including unactivated, to unasigned, so the raw Status changes after it is read.
 */
using DAJ_Library;
using System;

namespace XmlImport4Indd
{
    class FormatStyle
    {

        public FormatStyle()
        {
            // Flags start unasigned rather than unactivated, so an explicit "off" can be told
            // apart from "never set" until a getter is read.
            this.Underline = Status.unasigned;
            this.Italic = Status.unasigned;
            this.Bold = Status.unasigned;
            this.Superscript = Status.unasigned;
            this.Subscript = Status.unasigned;
        }

        public enum Status
        {
            unactivated = 0,
            activated = 1,
            unasigned = 2
        }

        public Status Underline { get; set; }
        public Boolean UnderlineStyle
        {
            get
            {
                if (Underline == Status.activated)
                    return (true);
                // Example: with Underline set to unactivated, reading this returns false and
                // leaves Underline as unasigned.
                Underline = Status.unasigned;
                return (false);
            }
        }

        public Status Italic { get; set; }
        public Double ItalicSkew
        {
            get
            {
                if (Italic == Status.activated)
                    return (15);
                Italic = Status.unasigned;
                return (0);
            }
        }
        private string _italicStyle;
        public string ItalicStyle
        {
            get
            {
                if (Italic == Status.activated)
                    return ("Italic");
                Italic = Status.unasigned;
                // The fallback is whatever the setter stored, or null if it was never set; a
                // stored value is ignored while Italic is activated.
                return (_italicStyle);
            }
            set
            {
                _italicStyle = value;
            }
        }


        public Status Bold { get; set; }
        private string _boldStyle;
        public string BoldStyle
        {
            get
            {
                if (Bold == Status.activated)
                    return ("Bold");
                Bold = Status.unasigned;
                // Same as ItalicStyle: a stored name is used only when Bold is not activated.
                return (_boldStyle);
            }
            set
            {
                _boldStyle = value;
            }
        }
        /// <summary>
        /// Has no Status flag, so reading it never resets anything.
        /// </summary>
        public Double StrokeWeight { get; set; }


        public Status Superscript { get; set; }
        public InDesignServer.idPosition SuperscriptStyle
        {
            get
            {
                if (Superscript == Status.activated)
                    return (InDesignServer.idPosition.idSuperscript);
                Superscript = Status.unasigned;
                return (InDesignServer.idPosition.idNormal);
            }
        }

        public Status Subscript { get; set; }
        public InDesignServer.idPosition SubscriptStyle
        {
            get
            {
                if (Subscript == Status.activated)
                    return (InDesignServer.idPosition.idSubscript);
                Subscript = Status.unasigned;
                // Superscript and Subscript are separate flags, and each yields idNormal when it
                // is off.
                return (InDesignServer.idPosition.idNormal);
            }

        }

    }
}
