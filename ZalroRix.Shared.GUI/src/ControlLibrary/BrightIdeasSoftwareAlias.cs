// ClientListPanel's designer names its columns BrightIdeasSoftware.OLVColumn; they are this
// library's OLVColumn.
global using BrightIdeasSoftware = ZalroRix.Shared.GUI.Controls;
