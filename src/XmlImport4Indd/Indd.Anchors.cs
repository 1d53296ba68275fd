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

				if (node.HasChildNodes)
				{
					int cnt = containerText.InsertionPoints.Count;

					AddCharacters(containerText, node, format);
					insertPoint = (InsertionPoint)containerText.InsertionPoints[cnt];
					insertPoint2 = containerText.InsertionPoints.LastItem();

					text = containerText.Texts.ItemByRange(insertPoint, insertPoint2);

					HyperlinkTextSource source = Document.HyperlinkTextSources.Add(text);
					source.Label = label;
					source.Name = name;
				}
				else
				{
					HyperlinkTextDestination destination = Document.HyperlinkTextDestinations.Add(containerText.InsertionPoints.LastItem());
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
