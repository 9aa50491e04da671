using System.Drawing;
using System;
using WebChart.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;

namespace WebChart {
/// <summary>
/// Represents a piece of text to be drawn within the chart.
/// </summary>
[PersistenceMode(PersistenceMode.InnerProperty),TypeConverter(typeof(ExpandableObjectConverter))]
public class ChartText {

	private string text = String.Empty;
	private Color foreColor;
	private Font font;
	private StringFormat stringFormat;
	
    /// <summary>
    /// Get and sets the text to be drawn.
    /// If empty (""), no text is drawn.
    /// </summary>
	[DefaultValue("")]
    [Category("Appearance")]
    [NotifyParentProperty(true)]
    public string Text {
		get {return text;}
		set {text = value;}
	}

    /// <summary>
    /// Gets and sets the color to draw the text in.
    /// </summary>
    [Category("Appearance")]
    [NotifyParentProperty(true)]
    [DefaultValue(typeof(Color), "Black")]
    public Color ForeColor {
		get {return foreColor;}
		set {foreColor = value;}
	}

    /// <summary>
    /// Gets and sets the font to draw the text in.
    /// Defaults to <see cref="DefaultFont"/>.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(typeof(Font), "Tahoma, 8pt")]
    [NotifyParentProperty(true)]
    public Font Font {
        get {return font;}
        set {font = value;}
    }

    [PersistenceMode(PersistenceMode.Attribute)]
    [NotifyParentProperty(true)]
    [DefaultValue(null)]
    [Browsable(true)]
    [TypeConverter(typeof(StringFormatConverter))]
    public StringFormat StringFormat {
        get {return stringFormat;}
        set {stringFormat = value;}
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public static Font DefaultFont {
        get {return defaultFont;}
        set {defaultFont = value;}
    }

    /// <summary>
    /// The default constructor centres text and sets NoClip, so text may draw past its rectangle;
    /// the StringFormat constructor keeps the given format unchanged.
    /// </summary>
    public ChartText() {
        // Instances share the static default font object rather than owning a copy, so disposing
        // it affects every chart text using it.
        font = defaultFont;
		foreColor = Color.Black;
        stringFormat = new StringFormat();
        stringFormat.Alignment = StringAlignment.Center;
        stringFormat.FormatFlags |= StringFormatFlags.NoClip;
	}

    public ChartText(StringFormat format) {
        font = defaultFont;
        foreColor = Color.Black;
        stringFormat = format;
    }
	
    public override string ToString() {
		return text;
	}
    
    /// <summary>
    /// Must stay declared as a static field initializer so it is set before any constructor reads
    /// it.
    /// </summary>
    private static Font defaultFont = new Font("Tahoma", 8);
}}
