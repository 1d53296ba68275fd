/*
 * Turns an anchor XML element into an InDesign hyperlink. An element with children has its text
 * appended to the story, and that new range becomes a hyperlink text source. An empty element
 * marks the story's current end as a hyperlink text destination. Both take the node's name and
 * label attributes, and any failure is only logged.
 */
using System.Xml;
using DAJ_Library;
using InDesignServer;

namespace XmlImport4Indd
{
	public partial class Indd
	{
		private void AddAnchor(dynamic containerText, XmlNode node, FormatStyle format)
		{
			try
			{
				string name = XML.GetAttribute("name", node);
				string label = XML.GetAttribute("label", node);

				InsertionPoint startPoint;
				InsertionPoint endPoint;
				dynamic text;
				dynamic story = StoryOf(containerText);

				if (node.HasChildNodes)
				{
					// The count must be read before AddCharacters appends text, so that it can
					// locate where the new text starts.
					int cnt = story.InsertionPoints.Count;

					AddCharacters(containerText, node, format);
					startPoint = (InsertionPoint)story.InsertionPoints[cnt];
					endPoint = story.InsertionPoints.LastItem();

					text = story.Texts.ItemByRange(startPoint, endPoint);

					HyperlinkTextSource source = Document.HyperlinkTextSources.Add(text);
					source.Label = label;
					source.Name = name;
				}
				else
				{
					HyperlinkTextDestination destination = Document.HyperlinkTextDestinations.Add(story.InsertionPoints.LastItem());
					destination.Label = label;
					destination.Name = name;
				}
			}
			catch (System.Exception e)
			{
				Log.ErrorException("Could not set the anchor", e);
			}
		}
	}
}
