/*
 * Process-wide mutable colour settings: each static property reads and writes its own private
 * field, so a value set through a setter is seen by every later reader in the process. The fields
 * start from packed 32-bit ARGB integers passed to Color.FromArgb, except the outer button border,
 * which starts as Color.Transparent.
 */
using System.Drawing;

namespace ZalroRix.Shared.Core
{
	public static class ColorSettings
	{
		public static Color GlobalGrouperBorder
		{
			get{return m_globalGrouperBorder;}
			set{m_globalGrouperBorder=value;}
		}

		public static Color GlobalGrouperTitleBack
		{
			get{return m_globalGrouperTitleBack;}
			set{m_globalGrouperTitleBack=value;}
		}
		
		public static Color GlobalButtonInnerBorder
		{
			get{return m_globalButtonInnerBorder;}
			set{m_globalButtonInnerBorder=value;}
		}

		public static Color GlobalButtonOuterBorder
		{
			get{return m_globalButtonOuterBorder;}
			set{m_globalButtonOuterBorder=value;}
		}

		public static Color GlobalBackColor
		{
			get{return m_globalBackColor;}
			set{m_globalBackColor=value;}
		}
		
		public static Color GlobalPanelBackColor
		{
			get{return m_globalPanelBackColor;}
			set{m_globalPanelBackColor=value;}
		}
		
		public static Color GlobalBorderColor
		{
			get{return m_globalBorderColor;}
			set{m_globalBorderColor=value;}
		}
		
		public static Color GlobalButtonBackground
		{
			get{return m_globalButtonBackground;}
			set{m_globalButtonBackground=value;}
		}
	
		public static Color GlobalTextColor
		{
			get{return m_globalTextColor;}
			set{m_globalTextColor=value;}
		}
		
		/// <summary>
		/// Color.FromArgb(int) takes alpha in the top byte, so a negative literal is one whose
		/// alpha byte has its high bit set; the values are used as given.
		/// </summary>
		private static Color m_globalBackColor = Color.FromArgb(-986638);
	        private static Color m_globalPanelBackColor = Color.FromArgb(-4341304);
		private static Color m_globalBorderColor = Color.FromArgb(-1);
		private static Color m_globalButtonBackground = Color.FromArgb(-5658199);
		private static Color m_globalTextColor = Color.FromArgb(-12566464);
		private static Color m_globalButtonInnerBorder = Color.FromArgb(16777215);
		private static Color m_globalButtonOuterBorder = Color.Transparent;
		private static Color m_globalGrouperBorder= Color.FromArgb(-5658199);
		private static Color m_globalGrouperTitleBack = Color.FromArgb(-4144960);
	}
}
