using System;
using Peltator.Api.Tools;

namespace GalriRo
{
	/// <summary>
	/// Paths and formats shared by the whole app; the start screen fills them before the data
	/// provider is initialised.
	/// </summary>
	public class GlobalSettings : SingletonBase<GlobalSettings>
	{
		private GlobalSettings()
		{
		}

		public string DatabasePath { get; set; }

		public string ExternalStorage { get; set; }

		public IFormatProvider NumberFormat { get; set; }

		public int TextAppearanceLarge { get; set; }
	}
}
