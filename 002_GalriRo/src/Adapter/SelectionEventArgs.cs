/*
 * Event data that pairs a selection state with an integer ID, both fixed at construction.
 */
using System;

namespace GalriRo.Adapter
{
	public class SelectionEventArgs : EventArgs
	{
		public bool Selected { get; private set;}
		public int ID {get; private set;}

		public SelectionEventArgs(bool state, int id)
		{
			ID = id;
			Selected = state;
		}
	}
}
