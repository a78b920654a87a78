using System;
using Android.App;
using System.IO;
using Android.Views;
using Peltator.Android;
using System.Text;
using Android.Content;
using Android.Content.PM;
using peltator.custom.layout;

namespace Peltator.Android.Directory
{
	[Activity]	
	public class InterAppFileSystem : Activity
	{
		private const int FileID = 1;
		private const int DirID = 2;

		private DataGridView m_table;

		protected override void OnCreate (global::Android.OS.Bundle bundle)
		{
			// Title also serves as the current directory. The "Start" extra selects it; otherwise
			// the parent of the personal folder is used.
			Title = Intent.GetStringExtra("Start");

			if(string.IsNullOrEmpty(Title))
				Title = (new System.IO.DirectoryInfo(System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal))).Parent.FullName;

			base.OnCreate (bundle);

			//Init der Tabelle
			m_table = new DataGridView (this);
			SetContentView (m_table);

			Padding pad = new Padding(5, 0, 5, 0);
			m_table.TablePadding = pad;
			// Text size scales with display height, 40 at 800 px: 1280 px gives 40*1280/800 = 64.
			m_table.DisplayedTextSize = 40 * WindowManager.DefaultDisplay.Height / 800;
			m_table.RowClickEvent += new EventHandler<RowClickEventArgs>(m_table_RowClickEvent);

			Refresh ();
		}

		private void Refresh()
		{
			System.Data.DataTable table = new System.Data.DataTable("Tabelle");
			table.Columns.Add("Files/Directories", typeof(string));

			foreach(string str in DirectoryHelper.GetDirsAndFiles(Title, false))
			{
				table.Rows.Add(new object[]{str});
			}

			m_table.DataSource = table;
			m_table.Show ();
		}

		void m_table_RowClickEvent (object sender, RowClickEventArgs e)
		{
			// A row click only opens the menu. OnMenuOpened then enables the groups according to
			// the selected entry.
			OpenOptionsMenu ();
		}

		public override bool OnMenuOpened (int featureId, IMenu menu)
		{
			if(menu != null)
			{
				// "Öffnen" (DirID) and "Details" (FileID) are switched by group; "Umbennen" and
				// "Löschen" in group 0 need a selection too, "Zurück" does not.
				if(m_table.SelectedIndex == -1)
				{
					menu.SetGroupEnabled (FileID, false);
					menu.SetGroupEnabled (DirID, false);
				}
				else
					if(System.IO.File.Exists (m_table.SelectedValue[0].ToString ()))
					{
						menu.SetGroupEnabled (FileID, true);
						menu.SetGroupEnabled (DirID, false);
					}
					else
					{
						menu.SetGroupEnabled (FileID, false);
						menu.SetGroupEnabled (DirID, true);
					}
				menu.FindItem (1).SetEnabled (m_table.SelectedIndex != -1);
				menu.FindItem (2).SetEnabled (m_table.SelectedIndex != -1);
			}
			return base.OnMenuOpened (featureId, menu);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			// The second argument is the item id that OnOptionsItemSelected switches on. Changing
			// it means changing the matching case.
			menu.Add (DirID, 0, 0, "Öffnen");
			menu.Add (0, 1, 0, "Umbennen");
			menu.Add (0, 2, 0, "Löschen");
			menu.Add (FileID, 3, 0, "Details");
			menu.Add (0, 4, 0, "Zurück");

			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch(item.ItemId)
			{
			case 0:
				OpenDir (m_table.SelectedValue[0].ToString ());
				break;
			case 1:
				ChangeName (m_table.SelectedValue[0].ToString ());
				break;
			case 2:
				Delete (m_table.SelectedValue[0].ToString ());
				break;
			case 3:
				FileDetails (m_table.SelectedValue[0].ToString ());
				break;
			case 4:
				// The root has no parent, so it stays shown.
				Title = (System.IO.Directory.GetParent (Title) ?? new System.IO.DirectoryInfo (Title)).FullName;
				Refresh ();
				break;
			}

			return true;
		}

		private void FileDetails (string p)
		{
			System.IO.FileInfo a = new System.IO.FileInfo(p);

			StringBuilder info = new StringBuilder();
			info.Append (string.Format("Erstellt am: {0}\r\n", a.CreationTime));
			info.Append (string.Format("Erweiterung: {0}\r\n", a.Extension));
			info.Append (string.Format("Letzter Zugriff: {0}\r\n", a.LastAccessTime));
			info.Append (string.Format("Geändert am: {0}", a.LastWriteTime));

			new MessageBox (this, info.ToString (), MessageBoxButton.OK, ScreenOrientation.Unspecified);
		}

		/// <summary>
		/// Löscht einen Ordner oder eine Datei indem man m_table benutzt
		/// </summary>
		private void Delete (string p)
		{
			// Any path that is not an existing file is treated as a directory and deleted together
			// with its contents.
			if(System.IO.File.Exists (p))
			{
				System.IO.File.Delete (p);
			}
			else
			{
				new System.IO.DirectoryInfo(p).Delete (true);
			}

			Refresh ();
		}

		/// <summary>
		/// Change the name of a diretory or a file in m_table.
		/// </summary>
		private void ChangeName (string p)
		{
			EditMessageBox k = new EditMessageBox(this, "Neuer Name", "Bitte gib den neuen Namen an", MessageBoxButton.OKCancel, ScreenOrientation.Unspecified);
			k.OnButtonClick += (sender, r) => 
				{
					if(r.Result == MessageBoxResult.OK)
					{
						if(System.IO.File.Exists(p))
						{
							System.IO.FileInfo s = new System.IO.FileInfo(p);
							// The old extension is kept: renaming "report.txt" to "a" gives
							// "a.txt". File.Copy fails if the target exists; the original is then
							// kept and the failure shown.
							string filename = System.IO.Path.Combine(s.Directory.FullName, r.Msg + s.Extension);

							if(string.Compare(filename, p) != 0)
							{
								try
								{
									System.IO.File.Copy(p, filename);
									System.IO.File.Delete(p);
								}
								catch(IOException ex)
								{
									new MessageBox (this, ex.Message, MessageBoxButton.OK, ScreenOrientation.Unspecified);
								}
							}
						}
						else
						{
							System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(p);
							// A directory gets the typed name exactly as entered, within the same
							// parent; a name already taken there is shown as the failure.
							string newpath = System.IO.Path.Combine(d.Parent.FullName, r.Msg);

							if(string.Compare(newpath, p) != 0)
							{
								try
								{
									System.IO.Directory.Move(p, newpath);
								}
								catch(IOException ex)
								{
									new MessageBox (this, ex.Message, MessageBoxButton.OK, ScreenOrientation.Unspecified);
								}
							}
						}

						Refresh ();
					}
				};
		}

		/// <summary>
		/// Opens a directorie in m_table and set it to Title
		/// </summary>
		private void OpenDir(string p)
		{
			Title = p;
			Refresh ();
		}
	}
}
