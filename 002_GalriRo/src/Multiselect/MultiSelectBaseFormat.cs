/*
 * A plain holder that pairs any object with the text shown for it and whether it is selected; it
 * has no logic.
 */
namespace Multiselect
{
	public class MultiselectBaseFormat
		{
		public object Item { get; set; }
		public string DisplayText { get; set; } 
		public bool Selected { get; set; } 

		public MultiselectBaseFormat ()
			{
			}

		public MultiselectBaseFormat (object item, string displayText, bool selected)
			{
			Item = item; 
			DisplayText = displayText;
			Selected = selected; 
			}
		}	
}
