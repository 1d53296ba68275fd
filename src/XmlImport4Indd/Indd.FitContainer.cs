/*
 * Applies each option in the node's semicolon-separated "fitoptions" attribute, in order, to an
 * InDesign image, text frame or story. Each string is parsed as an idFitOptions value, or failing
 * that as an idFitSpecial. Plain options go to the object's own Fit; special ones go to FitImage
 * or FitTextFrame. The magnet position is read before each fit and passed back to
 * SetMagnetPosition after it.
 */
using System;
using System.Xml;
using InDesignServer;
using DAJ_Library;
using System.Drawing;
using NLog;

namespace XmlImport4Indd
{
	public partial class Indd : IDisposable
	{
		private void FitContainer(dynamic container, XmlNode node)
		{
			try
			{
				dynamic fitOption = null;
				InDesignServer.idFitOptions fitOptionIndd;
				idFitSpecial fitOptionSpecial;
				var fitOptionStrings = XML.GetAttributes("fitoptions", node, ';');
				Magnet autoFramePosition;
				foreach (string fitOptionString in fitOptionStrings)
				{
					// Parsing ignores case, and idFitOptions is tried first, so a name valid in
					// both enums becomes a plain fit.
					if (Enum.TryParse(ConvertOption(fitOptionString), true, out fitOptionIndd))
					{
						fitOption = fitOptionIndd;
					}
					else if (Enum.TryParse(ConvertOption(fitOptionString), true, out fitOptionSpecial))
					{
						fitOption = fitOptionSpecial;
					}
					if (fitOption == null)
					{
						continue;
					}
					autoFramePosition = GetMagnetPosition(container, node);
					if (container is InDesignServer.Image)
					{
						if (fitOption is InDesignServer.idFitOptions)
						{
							container.Fit(fitOption);
						}
						else
						{
							FitImage(container, fitOption);
						}
					}
					else if (container is InDesignServer.TextFrame)
					{
						var tempFrame = (InDesignServer.TextFrame)container;
						// Walks to the last threaded frame so that fitting acts on the end of the
						// chain.
						while (tempFrame.NextTextFrame != null)
						{
							tempFrame = tempFrame.NextTextFrame;
						}
						if (fitOption is InDesignServer.idFitOptions)
						{
							tempFrame.Fit(fitOption);
						}
						else
						{
							FitTextFrame(tempFrame, fitOption, autoFramePosition);
						}
					}
					else if (container is InDesignServer.Story)
					{
						InDesignServer.TextFrame tempFrame = container.TextContainers.LastItem();
						if (fitOption is InDesignServer.idFitOptions)
						{
							tempFrame.Fit(fitOption);
						}
						else
						{
							FitTextFrame(tempFrame, fitOption, autoFramePosition);
						}
					}
					SetMagnetPosition(container, node, autoFramePosition);
					// Reset so that a later string parsing to neither enum is skipped rather than
					// reusing this option.
					fitOption = null;
				}
			}
			catch (Exception ex)
			{
				// One failure also abandons the remaining options.
				Log.ErrorException("Error while fitting a container", ex);
			}
		}
	}
}
