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

				InsertionPoint insertPoint;
				InsertionPoint insertPoint2;
				dynamic text;
				dynamic story = containerText is TextFrame ? containerText.ParentStory : containerText;

				if (node.HasChildNodes)
				{
					int cnt = story.InsertionPoints.Count;

					AddCharacters(containerText, node, format);
					insertPoint = (InsertionPoint)story.InsertionPoints[cnt];
					insertPoint2 = story.InsertionPoints.LastItem();

					text = story.Texts.ItemByRange(insertPoint, insertPoint2);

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
