using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace WelleTro.SELLAZAUpdate.Shared
{
    /// <summary>
    /// Vereinfacht den Umgang mit der ProductInfo.xml.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// The same pattern is used to write and to read, so the Modified and Created values
        /// round-trip to the minute and lose seconds.
        /// </summary>
        private const string DATETIME_PATTERN = "dd.MM.yyyy HH:mm";

        private readonly ICollection<Feature> features;

        /// <summary>
        /// Erstellt ein neues ProductInfo Objekt.
        /// </summary>
        /// <param name="prodCode">Der Produktcode.</param>
        /// <param name="description">Die Beschreibung.</param>
        /// <param name="softwareProduct">SoftwareProductNumber.</param>
        /// <param name="productLevel">ProductLevel.</param>
        /// <param name="active">Zeigt an, ob das Produkt am Markt erhältlich sein soll.</param>
        /// <param name="modified">Letztes Änderungsdatum.</param>
        /// <param name="created">Erstelldatum.</param>
        /// <param name="features">Die Features des Produkts.</param>
        public ProductInfo(string prodCode, string description, int softwareProduct,
                           int productLevel, bool active, DateTime? modified, DateTime? created,
                           IEnumerable<Feature> features)
        {
            ProdCode = prodCode;
            Description = description;
            SoftwareProduct = softwareProduct;
            ProductLevel = productLevel;
            Active = active;
            Modified = modified;
            Created = created;

            // The features are copied into a new list, so later changes to the caller's sequence
            // do not affect this product.
            this.features = features != null ? new List<Feature>(features) : new List<Feature>();
        }

        /// <summary>
        /// Der Product Code
        /// </summary>
        public string ProdCode { get; private set; }

        /// <summary>
        /// Die normale Produkt-Beschreibung.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Die SoftwareProduct-Nummer
        /// </summary>
        public int SoftwareProduct { get; private set; }

        /// <summary>
        /// Die Produkt-Stufe.
        /// </summary>
        public int ProductLevel { get; private set; }

        /// <summary>
        /// Gibt an, ob das Produkt am Markt erhältlich sein soll.
        /// </summary>
        public bool Active { get; private set; }

        /// <summary>
        /// Letztes Änderungsdatum
        /// </summary>
        public DateTime? Modified { get; private set; }

        /// <summary>
        /// Erstelldatum.
        /// </summary>
        public DateTime? Created { get; private set; }


        /// <summary>
        /// Erstellt ein neues ProductInfo Objekt.
        /// </summary>
        /// <param name="xmlDoc">Das Xml-Document, aus dem das Objekt erstellt werden soll.</param>
        public ProductInfo(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentNullException("xmlDoc");
            }
            // An empty document returns early and leaves the features field null, so GetFeatures
            // and ToXmlDocument throw on such an instance.
            if (xmlDoc.DocumentElement == null)
            {
                return;
            }
            XmlElement rootNode = xmlDoc.DocumentElement;
            // einfache Werte.

            ProdCode = GetAttribute(rootNode, "Product");
            Description = GetAttribute(rootNode, "Description");

            string strSoftwareProductVal = GetAttribute(rootNode, "SoftwareProduct");
            int intSoftwareProductVal;
            // A missing or unparsable value is stored as -1. ToXmlDocument then writes -1 back
            // instead of omitting the attribute.
            if (!int.TryParse(strSoftwareProductVal, out intSoftwareProductVal))
            {
                // Fehlender Wert -> -1.
                intSoftwareProductVal = -1;
            }
            SoftwareProduct = intSoftwareProductVal;

            string strProdLevelVal = GetAttribute(rootNode, "ProductLevel");
            int intProdLevelVal;
            if (!int.TryParse(strProdLevelVal, out intProdLevelVal))
            {
                // Fehlender Wert -> -1.
                intProdLevelVal = -1;
            }
            ProductLevel = intProdLevelVal;

            string strActiveVal = GetAttribute(rootNode, "IsActive");
            bool blnActiveVal;
            // bool.TryParse accepts only "True" or "False", ignoring case. Any other text, such as
            // "1", means inactive.
            if (!bool.TryParse(strActiveVal, out blnActiveVal))
            {
                // fehlender Wert -> inaktiv.
                blnActiveVal = false;
            }
            Active = blnActiveVal;

            string strModifiedVal = GetAttribute(rootNode, "Modified");
            DateTime modifiedVal;
            if (!DateTime.TryParseExact(strModifiedVal, DATETIME_PATTERN,
                                        null /* nicht zur cultureInfo verschieben! */,
                                        DateTimeStyles.AssumeLocal, out modifiedVal))
            {
                Modified = null;
            }
            else
            {
                Modified = modifiedVal;
            }

            string strCreatedVal = GetAttribute(rootNode, "Created");
            DateTime createdVal;
            if (!DateTime.TryParseExact(strCreatedVal, DATETIME_PATTERN,
                                        null /* nicht zur cultureInfo verschieben! */,
                                        DateTimeStyles.AssumeLocal, out createdVal))
            {
                Created = null;
            }
            else
            {
                Created = createdVal;
            }

            // Feature-Liste.
            XmlNode featuresNode = xmlDoc.SelectSingleNode("Product/Features");
            features = new List<Feature>();
            if (featuresNode != null)
            {
                foreach (XmlNode featureChildNode in featuresNode.ChildNodes)
                {
                    if (!(featureChildNode is XmlElement))
                    {
                        continue;
                    }

                    // Bindings.
                    XmlNode bindingsNode = featureChildNode.SelectSingleNode("Bindings");
                    var bindings = new List<FeatureBinding>();

                    if (bindingsNode != null)
                    {
                        foreach (XmlNode bindingChildNode in bindingsNode)
                        {
                            if (!(bindingChildNode is XmlElement))
                                continue;

                            var bindingElem = (XmlElement) bindingChildNode;
                            string bindingName = GetAttribute(bindingElem, "Name");
                            string bindingType = GetAttribute(bindingElem, "Type");
                            string bindingMinProdVersion = GetAttribute(bindingElem, "MinProdVersion");
                            string bindingMaxProdVersion = GetAttribute(bindingElem, "MaxProdVersion");

                            FeatureBinding binding = null;

                            // Only elements named Include or Exclude become bindings, and any
                            // other element name is ignored. Include maps to true and Exclude to
                            // false.
                            if (bindingElem.Name == "Include")
                            {
                                binding = new FeatureBinding(true, bindingName, bindingType,
                                                             bindingMinProdVersion, bindingMaxProdVersion);
                            }
                            else if (bindingElem.Name == "Exclude")
                            {
                                binding = new FeatureBinding(false, bindingName, bindingType,
                                                             bindingMinProdVersion, bindingMaxProdVersion);
                            }

                            if (binding != null)
                                bindings.Add(binding);
                        }
                    }

                    // Feature.
                    string featureTypeVal = GetAttribute(featureChildNode, "FeatureType");
                    int featureType;
                    if (!int.TryParse(featureTypeVal, out featureType))
                    {
                        featureType = -1;
                    }

                    string featureActiveVal = GetAttribute(featureChildNode, "IsActive");
                    bool featureActive;
                    if (!bool.TryParse(featureActiveVal, out featureActive))
                    {
                        featureActive = false;
                    }

                    string minProdVersion = GetAttribute(featureChildNode, "MinProdVersion");
                    string maxProdVersion = GetAttribute(featureChildNode, "MaxProdVersion");

                    // The feature name comes from the "Feature" attribute, which matches the
                    // writer in ToXmlDocument.
                    var feature = new Feature(GetAttribute(featureChildNode, "Feature"),
                                              featureType, featureActive, minProdVersion, maxProdVersion, bindings);
                    features.Add(feature);
                }
            }
        }

        /// <summary>
        /// This returns a live enumerator over the internal list rather than a copy.
        /// </summary>
        public IEnumerator<Feature> GetFeatures()
        {
            return features.GetEnumerator();
        }

        public XmlDocument ToXmlDocument()
        {
            var xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("Product");
            xmlDoc.AppendChild(root);

            AddAttribute(xmlDoc, root, "Product", ProdCode);
            AddAttribute(xmlDoc, root, "Description", Description);
            // These values use the current culture's formatting. For example, IsActive is written
            // as "True" or "False", which bool.TryParse reads back.
            AddAttribute(xmlDoc, root, "SoftwareProduct", SoftwareProduct.ToString());
            AddAttribute(xmlDoc, root, "ProductLevel", ProductLevel.ToString());
            AddAttribute(xmlDoc, root, "IsActive", Active.ToString());
            AddAttribute(xmlDoc, root, "Modified", Modified.HasValue ? Modified.Value.ToString(DATETIME_PATTERN) : null);
            AddAttribute(xmlDoc, root, "Created", Created.HasValue ? Created.Value.ToString(DATETIME_PATTERN) : null);

            var featuresElem = xmlDoc.CreateElement("Features");
            root.AppendChild(featuresElem);

            foreach (Feature feature in features)
            {
                XmlElement featureElem = xmlDoc.CreateElement("Feature");
                featuresElem.AppendChild(featureElem);

                AddAttribute(xmlDoc, featureElem, "Feature", feature.Name);
                AddAttribute(xmlDoc, featureElem, "FeatureType", feature.Type.ToString());
                AddAttribute(xmlDoc, featureElem, "IsActive", feature.Active.ToString());
                AddAttribute(xmlDoc, featureElem, "MinProdVersion", feature.MinProdVersion);
                AddAttribute(xmlDoc, featureElem, "MaxProdVersion", feature.MaxProdVersion);

                // The Bindings element is created lazily, so features without bindings get no
                // Bindings child. The reader treats that as an empty list.
                XmlElement bindingsElem = null;

                IEnumerator<FeatureBinding> bindingsEnum = feature.GetBindings();
                while (bindingsEnum.MoveNext())
                {
                    FeatureBinding binding = bindingsEnum.Current;

                    if (binding == null)
                        continue;

                    if (bindingsElem == null)
                    {
                        bindingsElem = xmlDoc.CreateElement("Bindings");
                        featureElem.AppendChild(bindingsElem);
                    }

                    bool include = binding.Include;

                    XmlElement bindingElem = xmlDoc.CreateElement(include ? "Include" : "Exclude");
                    bindingsElem.AppendChild(bindingElem);

                    AddAttribute(xmlDoc, bindingElem, "Name", binding.Name);
                    // An empty Type is omitted, so it is read back as null rather than "".
                    if (!string.IsNullOrEmpty(binding.Type))
                    {
                        AddAttribute(xmlDoc, bindingElem, "Type", binding.Type);
                    }
                    AddAttribute(xmlDoc, bindingElem, "MinProdVersion", binding.MinProdVersion);
                    AddAttribute(xmlDoc, bindingElem, "MaxProdVersion", binding.MaxProdVersion);
                }
            }

            return xmlDoc;
        }

        private void AddAttribute(XmlDocument doc, XmlElement element, string attrName, string value)
        {
            // Null values produce no attribute, so the reader's TryParse fallbacks and null
            // results apply on the way back.
            if (value != null)
            {
                XmlAttribute attribute = doc.CreateAttribute(attrName);
                attribute.Value = value;

                element.Attributes.Append(attribute);
            }
        }

        private string GetAttribute(XmlNode element, string attrName)
        {
            // This tolerates a null node and nodes without attribute collections, returning null
            // in both cases.
            XmlNode attrElem = element != null && element.Attributes != null
                                   ? element.Attributes.GetNamedItem(attrName)
                                   : null;

            return attrElem == null ? null : attrElem.Value;
        }
    }

    /// <summary>
    /// Beschreibt ein SELLAZA Feature im Bezug zu einem Produkt.
    /// </summary>
    public class Feature
    {
        private readonly ICollection<FeatureBinding> bindings;

        /// <summary>
        /// Erstellt ein neues Feature.
        /// </summary>
        /// <param name="name">Der Featurename.</param>
        /// <param name="type">Der Feature-Typ.</param>
        /// <param name="active">Gibt an, ob das Feature am Markt erhältlich sein soll.</param>
        /// <param name="minProdVersion">Das Minimale Produkt-Version (gültig für TotalMixx).</param>
        /// <param name="maxProdVersion">Das Maximale Produkt-Version (gültig für TotalMixx).</param>
        /// <param name="bindings">Die Bindings. (z.B. DbConn Type etc.)</param>
        public Feature(string name, int type, bool active, string minProdVersion, string maxProdVersion,
                       IEnumerable<FeatureBinding> bindings)
        {
            Name = name;
            Type = type;
            Active = active;
            MinProdVersion = minProdVersion;
            MaxProdVersion = maxProdVersion;

            this.bindings = bindings != null
                                ? new List<FeatureBinding>(bindings)
                                : new List<FeatureBinding>();
        }

        /// <summary>
        /// Der Feature-Name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Der Feature-Typ.
        /// </summary>
        public int Type { get; private set; }

        /// <summary>
        /// Gibt an, ob das Feature am Markt erhältlich sein soll.
        /// </summary>
        public bool Active { get; private set; }

        /// <summary>
        /// Das Minimale Produkt-Version (gültig für TotalMixx).
        /// </summary>
        public string MinProdVersion { get; private set; }

        /// <summary>
        /// Das Maximale Produkt-Version (gültig für TotalMixx).
        /// </summary>
        public string MaxProdVersion { get; private set; }

        /// <summary>
        /// Gibt die Bindings zurück.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<FeatureBinding> GetBindings()
        {
            return bindings.GetEnumerator();
        }
    }

    /// <summary>
    /// Beschreibt einen Verwandschaftsbeziehung zwischen einem Feature und einem Produkt.
    /// </summary>
    public class FeatureBinding
    {
        /// <summary>
        /// Erstellt eine neue Verwandschaftsbeziehung.
        /// </summary>
        /// <param name="include">Das Feature soll _berücksichtigt_ werden.</param>
        /// <param name="name">Der Feature-Name.</param>
        /// <param name="type">Der Typ.</param>
        /// <param name="minProdVersion">Das Minimale Produkt-Version (gültig für TotalMixx).</param>
        /// <param name="maxProdVersion">Das Maximale Produkt-Version (gültig für TotalMixx).</param>
        public FeatureBinding(bool include, string name, string type, string minProdVersion, string maxProdVersion)
        {
            Include = include;
            Type = type;
            Name = name;
            MinProdVersion = minProdVersion;
            MaxProdVersion = maxProdVersion;
        }

        /// <summary>
        /// Gibt an, dass das Feature berücksichtigt werden soll.
        /// </summary>
        public bool Include { get; private set; }

        /// <summary>
        /// Name des Features.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Der Typ.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Das Minimale Produkt-Version (gültig für TotalMixx).
        /// </summary>
        public string MinProdVersion { get; private set; }

        /// <summary>
        /// Das Maximale Produkt-Version (gültig für TotalMixx).
        /// </summary>
        public string MaxProdVersion { get; private set; }
    }
}
