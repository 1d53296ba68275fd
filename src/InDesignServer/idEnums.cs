/*
 * Declares integer-backed enumerations for story type, text wrap mode and side, vertical
 * alignment, justification and reference, and watermark position. Every member is given an
 * explicit number instead of its position, so reordering members leaves the stored values
 * unchanged, while editing a number changes what an enum value converts to.
 */
using System.Runtime.InteropServices;

namespace InDesignServer
{
	public enum idStoryTypes
	{
		idRegularStory = 1919382388,
		idTocStory = 1953461108,
		idIndexingStory = 1768190836
	}

	public enum idTextWrapModes
	{
		idNone = 1852796517,
		idJumpObjectTextWrap = 1650552420,
		idNextColumnTextWrap = 1853384306,
		idBoundingBoxTextWrap = 1651729523,
		idContour = 1835233134
	}

	public enum idTextWrapSideOptions
	{
		idBothSides = 1953981043,
		idLeftSide = 1953983603,
		idRightSide = 1953985139,
		idSideTowardsSpine = 1953985651,
		idSideAwayFromSpine = 1953980787,
		idLargestArea = 1953975411
	}

	public enum idVerticalAlignment
	{
		idTopAlign = 1953460256,
		idBottomAlign = 1651471469,
		idCenterAlign = 1667591796
	}

	/// <summary>
	/// idTopAlign, idCenterAlign and idBottomAlign repeat the numbers used in idVerticalAlignment,
	/// so a cast through int lands on the same-named member; idJustifyAlign has no counterpart
	/// there.
	/// </summary>
	public enum idVerticalJustification
	{
		idTopAlign = 1953460256,
		idCenterAlign = 1667591796,
		idBottomAlign = 1651471469,
		idJustifyAlign = 1785951334
	}

	public enum idVerticallyRelativeTo
	{
		idColumnEdge = 1095787375,
		idTextFrame = 1954051174,
		idPageMargins = 1095789927,
		idPageEdge = 1095790695,
		idLineBaseline = 1096180321,
		idLineXheight = 1096185960,
		idLineAscent = 1096180083,
		idCapHeight = 1096185955,
		idTopOfLeading = 1096180332,
		idEmboxTop = 1096181101,
		idEmboxMiddle = 1096183117,
		idEmboxBottom = 1096183106
	}

	public enum idWatermarkHorizontalPositionEnum
	{
		idWatermarkHLeft = 1883787372,
		idWatermarkHCenter = 1883787363,
		idWatermarkHRight = 1883787378
	}

	public enum idWatermarkVerticalPositionEnum
	{
		idWatermarkVTop = 1884704884,
		idWatermarkVCenter = 1884704867,
		idWatermarkVBottom = 1884704866
	}
}
