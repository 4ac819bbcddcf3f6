using UnityEngine;

namespace Spine.Unity
{
	/// <summary>If the target field is of type string, an atlas region dropdown will be displayed in the inspector next to the field. If the target field is of type int, you can select the region name from a list and the integer field will be assigned the hashcode of the name instead.</summary>
	public class SpineAtlasRegion : PropertyAttribute {
		/// <summary>
		/// Name of the field holding the atlas asset whose regions fill the dropdown.
		/// </summary>
		public string atlasAssetField;

		public SpineAtlasRegion (string atlasAssetField = "") {
			this.atlasAssetField = atlasAssetField;
		}
	}
}
