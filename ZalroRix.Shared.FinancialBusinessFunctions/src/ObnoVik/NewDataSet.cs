namespace ObnoVik{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class NewDataSet {
        
        private DateiInfo[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("DateiInfo", Order=0)]
        public DateiInfo[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

		#region Serialize/Deserialize
		/// <summary>
		/// Serializes current NewDataSet object into an XML document
		/// </summary>
		/// <returns>string XML value</returns>
		public virtual string Serialize(System.Text.Encoding encoding)
        {
			System.IO.StreamReader streamReader = null;
			System.IO.MemoryStream memoryStream = null;
            try
            {
				memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                xmlWriterSettings.Encoding = encoding;
				System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
				Serializer.Serialize(writer, this );
				memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
				streamReader = new System.IO.StreamReader(memoryStream);
				var xml= streamReader.ReadToEnd();
				return xml;
			}
			finally
			{
				if (streamReader != null)
					streamReader.Dispose();
				if (memoryStream != null)
					memoryStream.Dispose();
			}
        }


		/// <summary>
		/// Serializes current NewDataSet object into an XML document
		/// </summary>
		/// <returns>string XML value</returns>
		public virtual string Serialize()
		{
            return Serialize( System.Text.Encoding.ASCII );
		}
		
		/// <summary>
		/// Deserializes workflow markup into an NewDataSet object
		/// </summary>
		/// <param name="xml">string workflow markup to deserialize</param>
		/// <param name="obj">Output NewDataSet object</param>
		/// <param name="exception">output Exception value if deserialize failed</param>
		/// <returns>true if this NewDataSet object can be deserialized</returns>
		public static bool Deserialize(string xml, out NewDataSet obj, out System.Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = Deserialize(xml);
				return true;
			}
			catch (System.Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		public static bool Deserialize(string xml, out NewDataSet obj)
		{
			System.Exception exception = null;
			return Deserialize(xml, out obj, out exception);
		}

		public static NewDataSet Deserialize(string xml)
		{
			System.IO.StringReader stringReader = null;
			try
			{
				stringReader = new System.IO.StringReader(xml);
				return ((NewDataSet)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
			}
			finally
			{
				if (stringReader != null)
					stringReader.Dispose();
			}
		}

		public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
		{
			exception = null;
			try
			{
				SaveToFile(fileName, encoding );
				return true;
			}
			catch (System.Exception e)
			{
				exception = e;
				return false;
			}
		}

		public virtual bool SaveToFile(string fileName, out System.Exception exception)
		{
			return SaveToFile(fileName, System.Text.Encoding.ASCII, out exception );
		}

		public virtual void SaveToFile(string fileName)
		{
			SaveToFile(fileName,System.Text.Encoding.ASCII );
		}

		public virtual void SaveToFile(string fileName, System.Text.Encoding encoding )
		{
			System.IO.StreamWriter streamWriter = null;
			try
			{
				string xmlString = Serialize(encoding);
				streamWriter = new System.IO.StreamWriter(fileName, false, encoding);
				streamWriter.WriteLine(xmlString);
				streamWriter.Close();
			}
			finally
			{
				if (streamWriter != null)
					streamWriter.Dispose();
			}
		}

		public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out NewDataSet obj, out System.Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = LoadFromFile(fileName, encoding );
				return true;
			}
			catch (System.Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		public static bool LoadFromFile(string fileName, out NewDataSet obj, out System.Exception exception)
		{
			return LoadFromFile(fileName,System.Text.Encoding.ASCII,out obj, out exception);
		}

		public static bool LoadFromFile(string fileName, out NewDataSet obj)
		{
			System.Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		public static NewDataSet LoadFromFile(string fileName)
		{
            return LoadFromFile(fileName,System.Text.Encoding.ASCII);
		}

        public static NewDataSet LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
		    System.IO.FileStream file = null;
			System.IO.StreamReader sr = null;
			try
			{
				file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				sr = new System.IO.StreamReader(file, encoding);
				var xmlString = sr.ReadToEnd();
				sr.Close();
				file.Close();
				return Deserialize(xmlString);
			}
			finally
			{
				if (file != null)
					file.Dispose();
				if (sr != null)
					sr.Dispose();
			}
		}
		#endregion


        private static System.Xml.Serialization.XmlSerializer serializer;
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(NewDataSet));
                }
                return serializer;
            }
        }
    }
}
