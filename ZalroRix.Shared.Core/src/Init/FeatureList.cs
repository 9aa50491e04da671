using System;
using System.Collections.Generic;
using WelleTro.SELLAZAUpdate.Shared;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core.Init
{
    internal class FeatureList
    {
        private readonly Dictionary<Feature, Object> features = new Dictionary<Feature, Object>();
        private static readonly Version DevVersion = new Version(1, 0, 0, 0);
        
        public bool IsEnabled(Feature feature)
        {
            // Only checks presence; bindings and versions are ignored here.
            return features.ContainsKey(feature);
        }

        /// <summary>
        /// Alle allowed bindings eines BindingTypes eines Feature IDs
        /// 
        /// param feature: gewünschte Feature ID
        /// param bindingType: gewünschter Binding Typ (aus Databinding class)
        /// return: Liste der allowed bindings (Liste kann auch leer sein)
        /// </summary>
        public IList<string> GetEnabledBindings(Feature feature, string bindingType)
        {
            // A feature that is not loaded gives an empty list, not null.
            if (!features.ContainsKey(feature))
            {
                return new List<string>();
            }
            else
            {
                Object value = features[feature];
                // A feature stored as the true marker has no bindings and falls through to return
                // null. Null means unrestricted, as opposed to an empty list, which means nothing
                // is allowed.
                if (value is List<FeatureBinding>)
                {
                    List<FeatureBinding> bindings = (List<FeatureBinding>)value;
                    List<string> enabledBindings = new List<string>();
                    System.Version prgVersion = GetProgramVersion();
                    foreach (FeatureBinding binding in bindings)
                    {
                        // leere Bindings überspringen
                        if (string.IsNullOrEmpty(binding.Name))
                        {
                            continue;
                        }
                        // wenn ein Bindingtyp angegeben ist, nur die Bindings diesen Typs aufnehmen
                        if (binding.Type != null && !string.Equals(bindingType, binding.Type))
                        {
                            continue;
                        }
                        // nur uneingeschränkte Bindings und solche die für die aktuelle Produktversion gültig (= enabled) sind berücksichtigen
                        if (IsFeatureBindingActive(binding, prgVersion) && !enabledBindings.Contains(binding.Name))
                        {
                            enabledBindings.Add(binding.Name);
                        }
                    }
                    // anschließend die ausgeschlossenen (NOTIN) Bindings aus der Liste aus PRODUCT.XML entfernen
                    foreach (FeatureBinding binding in bindings)
                    {
                        // leere Bindings überspringen
                        if (string.IsNullOrEmpty(binding.Name))
                        {
                            continue;
                        }
                        // nur Excludes
                        if (binding.Include)
                        {
                            continue;
                        }
                        // wenn ein Bindingtyp angegeben ist, nur die Bindings diesen Typs aufnehmen
                        if (binding.Type != null && !string.Equals(bindingType, binding.Type))
                        {
                            continue;
                        }
                        // nur uneingeschränkte Bindings und solche die für die aktuelle Produktversion gültig (= enabled) sind berücksichtigen
                        if (IsFeatureBindingActive(binding, prgVersion))
                        {
                            enabledBindings.Remove(binding.Name);
                        }
                    }
                    return enabledBindings;
                }
            }
            return null;
        }

        /// <summary>
        /// Ist ein Feature-Binding für eine best. Programm-Version aktiv?
        /// Über prgVersion wird dies gesteuert (basierend auf prgVersion muss jedoch nicht
        /// ausgeschlossen werden, dass z.B. über SOAP explizit nach einer nicht-aktiven Version gefragt wird)
        /// </summary>
        /// <param name="binding">Konfiguration eines Feature-Bindings</param>
        /// <param name="prgVersion">Version aus UserContext - kann über PRG_VERSION-Parameter gesetzt werden</param>
        /// <returns>true wenn aktiv</returns>
        private bool IsFeatureBindingActive(FeatureBinding binding, System.Version prgVersion)
        {
            bool enabled = true;
            System.Version minVersion = ConvertToVersion(binding.MinProdVersion);
            System.Version maxVersion = ConvertToVersion(binding.MaxProdVersion);
            // A null program version or an unparsable min or max version never restricts the
            // binding, so unknown versions count as active.
            if (minVersion != null && prgVersion != null && prgVersion.CompareTo(minVersion) < 0)
            {
                // nur wenn != 1.0.0.0 wird disabled (1.0.0.0 steht in der dll= der letzte Release-Stand)
                if (prgVersion != DevVersion)
                {
                    enabled = false;
                }
            }
            if (maxVersion != null && prgVersion != null)
            {
                // wenn die Version nicht im zugelassenen Bereich liegt --> disabled
                // ebenso wenn explizit die Version 1.0.0.0 eingestellt wurde
                if (prgVersion.CompareTo(maxVersion) > 0 || prgVersion == DevVersion)
                {
                    enabled = false;
                }
            }
            return enabled;
        }

        /// <summary>
        /// True für den Fall, dass ein Feature mit einer bestimmten ID existiert und auf
        /// aktiv gesetzt ist und
        /// *) nur nicht-ausgeschlossene Binding-Name vorhanden sind und für die aktuelle Produktversion aktiv sind
        /// *) der Binding-Name nicht ausgeschlossen ist und für die aktuelle Produktversion aktiv ist
        /// *) wenn kein Binding-Name vorgegeben wird
        /// false für den Fall, dass ein Feature mit einer bestimmten ID nicht existiert oder die Feature-Id auf
        /// inaktiv gesetzt ist oder
        /// *) nur ausgeschlossene Bindings vorhanden sind (inkludierte Bindings und deren enabled)
        /// *) der augefragte Binding-Name ausgeschlossen ist und für die aktuelle Produktversion aktiv ist
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="bindingName"></param>
        /// <param name="bindingType"> zuläßiger Typ des Bindings</param>
        /// <returns></returns>
        public bool IsEnabled(Feature feature, string bindingName, string bindingType)
        {
            FeatureList.EnableStatus status = GetEnableStatus(feature, bindingName, bindingType);
            // INCLUDE and NOT_RESTRICTED both count as enabled.
            if (status == FeatureList.EnableStatus.EXCLUDE)
            {
                return false;
            }
            return true;
        }

        private FeatureList.EnableStatus GetEnableStatus(Feature feature, string bindingName, string bindingType)
        {
            // An unknown feature is EXCLUDE, so it is disabled for every binding name.
            FeatureList.EnableStatus status = EnableStatus.EXCLUDE;
            if (features.ContainsKey(feature))
            {
                status = EnableStatus.NOT_RESTRICTED;

                // nachdem über den Update-Server die Version nicht mehr gepflegt wird, muss der PROUCT.XML-PRGVersion-Pflege vertraut werden
                // darüber kann für UserContext.PrgVersion auch "1.0.0.0" gesetzt werden, um alle Einschränkungen im PRODUCT.XML auszuschalten
                System.Version prgVersion = GetProgramVersion();

                Object value = features[feature];
                if (value is List<FeatureBinding>)
                {
                    List<FeatureBinding> bindings = (List<FeatureBinding>)value;
                    bool exclusiveFound = false;
                    foreach (FeatureBinding binding in bindings)
                    {
                        // nur Einschränkungen berücksichtigen die auch für die Pgm-Version gelten
                        if (binding.Include)
                        {
                            exclusiveFound = true;
                            // An include binding with a null Type matches every requested binding
                            // type. The version check applies only to this name match;
                            // exclusiveFound is set whether or not the binding is active.
                            if (string.Equals(binding.Name, bindingName) && IsFeatureBindingActive(binding, prgVersion)
                                && (binding.Type == null || string.Equals(bindingType, binding.Type)))
                            {
                                status = FeatureList.EnableStatus.INCLUDE;
                            }
                        }
                        else if (string.Equals(binding.Name, bindingName) && IsFeatureBindingActive(binding, prgVersion))
                        {
                            if (binding.Type == null || string.Equals(bindingType, binding.Type))
                            {
                                status = FeatureList.EnableStatus.EXCLUDE;
                                break;
                            }
                        }
                    }
                    // Any include binding makes the feature restricted: when no include binding
                    // matched the requested name, the result is EXCLUDE, not NOT_RESTRICTED.
                    if (exclusiveFound && status == FeatureList.EnableStatus.NOT_RESTRICTED)
                    {
                        status = FeatureList.EnableStatus.EXCLUDE;
                    }
                }
            }
            return status;
        }

        public void SetEnabled(Feature feature, bool enabled)
        {
            if (enabled)
            {
                // The remove makes Add safe when the key exists. Enabling drops any stored binding
                // list, so the feature becomes unrestricted.
                features.Remove(feature);
                features.Add(feature, true);
            }
            else
            {
                features.Remove(feature);
            }
        }

        /// <summary>
        /// Versucht aus UserContext.ProgramVersion die Version zu bestimmen
        /// </summary>
        /// <returns>Version wenn parse möglich, null wenn nicht</returns>
        private System.Version GetProgramVersion()
        {
            return ConvertToVersion(UserContext.Instance.ProgramVersion);
        }

        public void SetFeatures(String productXml)
        {
            // Clearing first means features that were switched on with SetEnabled before this call
            // are lost.
            features.Clear();
            string xml = productXml;
            // A null or empty description falls back to demo data. LoadXml throws on malformed XML
            // after the list has already been cleared.
            if (string.IsNullOrEmpty(xml))
            {
                xml = InitEnvironment.GetDemoFeatures();
            }

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            ProductInfo info = new ProductInfo(doc);
            IEnumerator<WelleTro.SELLAZAUpdate.Shared.Feature> iterator = info.GetFeatures();

            System.Version prgVersion = GetProgramVersion();
            // A missing program version only logs a warning. Every version limit is then skipped,
            // so all active features load.
            if (prgVersion == null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical,
                        "Programm-Version in UserContext is empty/null!");
            }

            while (iterator.MoveNext())
            {
                WelleTro.SELLAZAUpdate.Shared.Feature feature = iterator.Current;
                if (feature.Active)
                {
                    System.Version minVersion = ConvertToVersion(feature.MinProdVersion);
                    System.Version maxVersion = ConvertToVersion(feature.MaxProdVersion);

                    // Feature wird geladen wenn min/max Version nicht gesetzt ist,
                    // oder passt zur aktuellen Produktversion
                    // Bei Version 1.0.0.0 gilt die Min-Version nicht, eine gesetzte Max-Version schließt das Feature aus
                    if ((minVersion == null || prgVersion == null || prgVersion.CompareTo(minVersion) >= 0 || prgVersion == DevVersion)
                        && (maxVersion == null || prgVersion == null || (prgVersion.CompareTo(maxVersion) <= 0 && prgVersion != DevVersion)))
                    {
                        // Feature types from the product description that have no member in the
                        // local Feature enum are skipped silently.
                        if (Enum.IsDefined(typeof(Feature), feature.Type))
                        {
                            IEnumerator<FeatureBinding> bindings = feature.GetBindings();
                            Feature key = (Feature)feature.Type;
                            // A feature type may appear more than once. Bindings accumulate into
                            // the list already stored for that key. If the stored value is the
                            // plain true marker, it is replaced by this entry.
                            Object storedValue = features.ContainsKey(key) ? features[key] : null;
                            List<FeatureBinding> stored = storedValue is List<FeatureBinding> ? (List<FeatureBinding>)storedValue : null;
                            while (bindings.MoveNext())
                            {
                                if (stored == null)
                                {
                                    stored = new List<FeatureBinding>();
                                }
                                FeatureBinding binding = bindings.Current;
                                stored.Add(binding);
                            }
                            // The remove must come before Add, because Dictionary.Add throws on a
                            // duplicate key.
                            if (storedValue != null)
                            {
                                features.Remove(key);
                            }
                            // A feature with no bindings is stored as true, meaning enabled with
                            // no restriction. If an earlier entry had bindings, stored keeps that
                            // list, and this entry adds no restriction.
                            if (stored == null)
                            {
                                features.Add((Feature)feature.Type, true);
                            }
                            else
                            {
                                features.Add((Feature)feature.Type, stored);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hilfsfunktion zur Feature- und Binding-Abfrage, allerdings so, dass wenn nur einzelne Bindings für einen
        /// Feature-Typ vorhanden sind (Include-Bindings), das gleich wer prüfe Feature alle anderen Bindings verbietet...
        /// Das soll z.B. auch verhindern dass Update-Assemblies aktiv gelandet werden können
        /// </summary>
        /// <param name="parentFeature"></param>
        /// <param name="feature"></param>
        /// <param name="bindingName"></param>
        /// <param name="bindingType"> zuläßiger Typ des Bindings</param>
        /// <returns></returns>
        public bool IsEnabled(Feature parentFeature, Feature feature, string bindingName, string bindingType)
        {
            EnableStatus status = GetEnableStatus(feature, bindingName, bindingType);
            // The parent is consulted only when the child feature does not restrict the name. A
            // child INCLUDE or EXCLUDE decides on its own. A child that is not loaded is EXCLUDE
            // and never reaches the parent.
            if (status == FeatureList.EnableStatus.NOT_RESTRICTED)
            {
                status = GetEnableStatus(parentFeature, bindingName, bindingType);
            }
            if (status == FeatureList.EnableStatus.EXCLUDE)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wandelt Programmversion in einen .Net Typen.
        /// Es können mehrere Versions-Formate übergeben werden. Das Ergebnis ist immer das gleiche:
        /// - major.minor.build
        /// - major.minor.build.revision
        /// 
        /// Normalerweise sollte der Typ Version von den Alt-Lasten unabhängig sein, jedoch bis zu dem Zeitpunkt
        /// wo alte customer-Programmversionen in den PERMISSION-Objektklassen nach und nach auf eine DOT-Version
        /// umgestellt werden, kann es sein dass die Jobs fehlschlagen, wenn in der DB noch die alten Versionsformate
        /// stehen...
        /// </summary>
        /// <param name="prgVersion">versch. Programm-Version-Formatüübergabemöglichkeiten: Versionnummer mit allen Formatarten</param>
        /// <returns>Konvertierte Version oder Null, wenn nicht ermittelbar</returns>
        private Version ConvertToVersion(string prgVersion)
        {
            Version ver = null;
            // The text "not available" and empty input both give null without logging, and null
            // means no version restriction. Version(string) needs two to four numeric parts, so
            // for example "5" or "1.2.x" throws and is logged here as null.
            if (!string.IsNullOrEmpty(prgVersion) && !string.Equals(prgVersion, "not available"))
            {
                try
                {
                    ver = new Version(prgVersion);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical,
                        "Ignored invalid ProgramVersion: " + prgVersion, ex);
                }
            }
            return ver;
        }

        /// <summary>
        /// Gibt alle nicht ausgeschlossenen Bindings basierend auf den Angaben im PRODUCT.XML...
        /// zurück. Wenn ein übergeordnetes Feature parent Feature existiert, wird geprüft ob
        /// das Feature nicht ausgeschlossen ist (dann leere Liste zurückliefern) oder Bindings hinterlegt hat,
        /// die dann von den Feature-Bindings nicht-ausgeschlossen werden müssen...
        /// </summary>
        /// <param name="parentFeature"></param>
        /// <param name="feature"></param>
        /// <param name="bindingType"></param>
        /// <returns></returns>
        public IList<string> GetEnabledBindings(Feature parentFeature, Feature feature, string bindingType)
        {
            IList<string> parentList = GetEnabledBindings(parentFeature, bindingType);
            IList<string> featureList = GetEnabledBindings(feature, bindingType);
            // Null from both means neither feature has bindings, so no binding restriction
            // applies.
            if (parentList == null && featureList == null)
            {
                return null;
            }
            // The child has no binding list, so the parent's list (possibly null or empty) is used
            // as is.
            if (featureList == null)
            {
                featureList = parentList;
            }
            else if (featureList.Count == 0 && features.ContainsKey(feature) && parentList != null)
            {
                // This copies the list so that removing entries while iterating parentList is
                // allowed.
                featureList = new List<string>(parentList);
                foreach (String parentBinding in parentList)
                {
                    if (GetEnableStatus(feature, parentBinding, bindingType) == FeatureList.EnableStatus.EXCLUDE)
                    {
                        featureList.Remove(parentBinding);
                    }
                }
            }
            return featureList;
        }

        private enum EnableStatus
        {
            INCLUDE, EXCLUDE, NOT_RESTRICTED
        }
    }
}
