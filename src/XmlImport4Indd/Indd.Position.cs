/*
 * Places a container at top and left offsets read from its XML node, keeping its height and width.
 * The offsets are measured from an anchoring insertion point when one is given, and are absolute
 * otherwise.
 */
using System;
using System.Xml;
using DAJ_Library;
using InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {        
        #region Container
        private void SetPosition(InsertionPoint point, dynamic container, System.Xml.XmlNode node)
        {
            try
            {
                object[] bounds = null;

            	string top = XML.GetAttribute("top",node);
            	string left = XML.GetAttribute("left",node);
            	// The container is moved to the page of the point's first parent text frame only
            	// when an offset is given. A failure there is logged, and positioning still goes
            	// on.
            	if (!string.IsNullOrEmpty(top) || !string.IsNullOrEmpty(left))
				{
					if (point != null){
	            		try {
	            			// ParentTextFrames can be null sometimes...
		            		dynamic tf = point.ParentTextFrames;
		            		if (tf.Count > 0){
		                        Page page = tf[1].ParentPage;
		                        container.Move(page);
		           			}
	            		}
						catch(Exception e) {
		                    Log.ErrorException("Could not get the ParentPage to move the container", e);
						}
	            		
						//has an anchor point, so must use it to position the container
	            	}
				}
                //set the top
                bounds = (object[])container.GeometricBounds;

                // Bounds are [top, left, bottom, right]. With bounds [10, 20, 60, 120], no point
                // and top "30", the result is [30, 20, 80, 120].
                double height = Convert.ToDouble(bounds[2]) - Convert.ToDouble(bounds[0]);
        		if (point != null){
	            	// With a point, a missing offset means the point's baseline or horizontal
	            	// offset is used as the edge itself. Without a point, a missing offset leaves
	            	// that edge unchanged.
	            	if (!string.IsNullOrEmpty(top)) bounds[0] = Convert.ToDouble(point.Baseline) + Convert.ToDouble(top);
	            	else bounds[0] = Convert.ToDouble(point.Baseline);
				}else{
	            	if (!string.IsNullOrEmpty(top)) bounds[0] = Convert.ToDouble(top);
				}
                bounds[2] = Convert.ToDouble(bounds[0]) + height;

                //set the left
                double width = Convert.ToDouble(bounds[3]) - Convert.ToDouble(bounds[1]);
        		if (point != null){
	            	if (!string.IsNullOrEmpty(left)) bounds[1] = Convert.ToDouble(point.HorizontalOffset) + Convert.ToDouble(left);
	            	else bounds[1] = Convert.ToDouble(point.HorizontalOffset);
				}else{
	            	if (!string.IsNullOrEmpty(left)) bounds[1] = Convert.ToDouble(left);
				}
                bounds[3] = Convert.ToDouble(bounds[1]) + width;

                container.GeometricBounds = bounds;
            }
            catch (Exception e)
            {
                // Any error is logged with the container id and not rethrown.
                Log.ErrorException(String.Format("Error while setting the position of the container : {0}",container.Id.ToString()), e);
            }
        }
        #endregion
    }
}
