using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

using GalriRo.Repositories;
using GalriRo.XMLFormatter.SerialFormat;

using System.Xml.Serialization;
using GalriRo.DataStructures;

namespace GalriRo.DASServer
{
	/// <summary>
	/// Downloads one file, deserializes it with the serializer the subclass supplies, and saves all
	/// entities in one call to the repository.
	/// </summary>
	public abstract class Importer : IImporter
	{
		private IDownloader _downloader;
		private string _fileName = string.Empty;
		/// <summary>
		/// Entities are appended to this list and it is never cleared, so calling Import twice on
		/// the same instance would save the first batch again.
		/// </summary>
		private IList<IBaseEntity> _list = new List<IBaseEntity>();
		private IRepository<IBaseEntity> _repository;

		public Importer()
		{
		}

		public Importer(IDownloader downloader, IRepository<IBaseEntity> repository, string fileName)
		{
			_downloader = downloader;
			_repository = repository;
			_fileName = fileName;
		}

		/// <summary>
		/// Stops without saving when the download returns no path or the file holds no records; a
		/// file that cannot be read throws with the reason, and any exception goes on to the
		/// caller, which reports it.
		/// </summary>
		public void Import()
		{
			try
			{
				var downloadFileName = DownloadFile();

				if (string.IsNullOrEmpty(downloadFileName))
					return;

				string errorMessage;
				if (!ReadFile(downloadFileName, out errorMessage))
				{
					// Only a file without records comes back without a message.
					if (errorMessage.Length > 0)
						throw new InvalidDataException(errorMessage);
					return;
				}

				ImportToDatabase();
			}
			catch (Exception)
			{
				throw;
			}
		}

		protected abstract IEntitiesFetcher CastSerializedObject(object @object);

		protected abstract XmlSerializer GetSerializer();

		private string DownloadFile()
		{
			return _downloader.DownloadFile(_fileName);
		}

		private void ImportToDatabase()
		{
			// Save all generated data in the database
			_repository.Save(_list);
		}

		private bool ReadFile(string xmlFile, out string errorMessage)
		{
			errorMessage = string.Empty;

			using (var xmlReader = new XmlTextReader(xmlFile))
			{
				// With a null resolver, external entities and DTDs referenced by the file are not
				// fetched.
				xmlReader.XmlResolver = null;
				var serializer = GetSerializer();
				try
				{
					// CanDeserialize checks only the root element, so a file with the wrong root
					// is rejected before parsing starts.
					if (!serializer.CanDeserialize(xmlReader))
					{
						errorMessage = string.Format("File '{0}' can't be serialized", xmlFile);
						return false;
					}

					object serializedObject = serializer.Deserialize(xmlReader);

					if (serializedObject == null)
					{
						errorMessage = string.Format("Object is null after Deserialization");
						return false;
					}
					// A null result from the subclass leads to a NullReferenceException below,
					// which the catch turns into a false result with its message.
					IEntitiesFetcher serializedObjectCasted = CastSerializedObject(serializedObject);

					// A file without RECORD elements has no entities: false without a message.
					if (serializedObjectCasted.Entities == null)
						return false;

					foreach (BaseEntity serializedType in serializedObjectCasted.Entities)
					{

						_list.Add(serializedType);
					}
				}
				catch (Exception ex)
				{
					errorMessage = ex.Message;
					return false;
				}
			}
			return true;
		}
	} // End of class Importer

	// Special importer class for a certain serialized root type
	public class SpecialImporter<RootType> : Importer where RootType : IEntitiesFetcher
	{
		public SpecialImporter(IDownloader downloader, IRepository<IBaseEntity> repository, string fileName)
			: base(downloader, repository, fileName)
		{
		}

		// Implement abstract method
		protected override IEntitiesFetcher CastSerializedObject(object serializedText)
		{
			IEntitiesFetcher entities = null;
			try
			{
				// The cast to RootType fails when the deserialized root has a different type; the
				// error is swallowed and null is returned.
				entities = (RootType)serializedText;
			}
			catch (Exception ex)
			{
				var message = ex.Message;
			}
			return entities;
		}

		// Implement abstract method
		protected override XmlSerializer GetSerializer()
		{
			// Creates a new serializer on every call, once for each imported file.
			return new XmlSerializer(typeof(RootType));
		}
	} // End of class SpecialImporter<RootType>
} // End of namespace GalriRo.DasServer
