namespace NorviVo.Properties
{
	/// <summary>
	/// The texts of the dialogs and messages (German, the product's language).
	/// </summary>
	internal static class Resources
	{
		internal static string Abbrechen => "Abbrechen";
		internal static string AenderungenJetztSpeichern => "Änderungen jetzt speichern?";
		internal static string AenderungenSpeichern => "Änderungen speichern";
		internal static string AlleDateien => "Alle Dateien";
		internal static string Antwort => "Antwort";
		internal static string DasXmlFragment => "Das XML-Fragment";
		internal static string DbDirDarfNichtNullOderLeer => "Das Datenbankverzeichnis darf nicht leer sein.";
		internal static string DetailsFachlicheRueckmeldung => "Details fachliche Rückmeldung";
		internal static string DetailsTechnischeRueckmeldungen => "Details technische Rückmeldungen";
		internal static string DialogSchliessenUndAenderungenVerwerfen => "Dialog schliessen und Änderungen verwerfen?";
		internal static string DieAntwortDesEbicsServersKannNichtInterpretiert => "Die Antwort des EBICS-Servers kann nicht interpretiert werden";
		internal static string DieNeuenParameterMuessenGespeichert => "Die neuen Parameter müssen gespeichert werden.";
		internal static string DieOeffentlichenSchluesselWurden => "Die öffentlichen Schlüssel der Bank wurden gespeichert.";
		internal static string DieParameterWurdenGespeichert => "Die Parameter wurden gespeichert.";
		internal static string DieUebermittlungWar => "Die Übermittlung {0} war";
		internal static string EnhaeltEineUngueltigeEingabe => "Das Feld '{0}' enthält eine ungültige Eingabe.";
		internal static string erfolgreich => "erfolgreich";
		internal static string Fehler => "Fehler";
		internal static string fehlerhaft => "fehlerhaft";
		internal static string FeldDarfNichtLeerSein => "Das Feld darf nicht leer sein.";
		internal static string MeldungSenden => "Meldung {0} senden";
		internal static string ReportText => "Report-Text";
		internal static string ReturnCode => "Return-Code";
		internal static string Speichern => "Speichern";
		internal static string WaehleZertifikatMitOeffentlichemSchluessel => "Zertifikat mit öffentlichem Schlüssel wählen";
		internal static string WertNachAngabenBankEingeben => "Bitte den Wert nach Angaben der Bank eingeben.";
		internal static string Zertifikat => "Zertifikat";
	}
}
