namespace ZalroRix.PaymentComponents.PCSearch {
    #region <using directives>
    using Managers;
    using Shared.GUI.Controls.NavigationPane;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    #endregion


    public class FulltextSearchToolStrip {
        #region <properties>
        /// <summary>
        /// Gets the search toolstrip.
        /// </summary>
        public static ExtendedToolStripControlHost Search
        {
            get
            {
                // Each get builds a whole new control tree; callers cache the result (see
                // FulltextSearchToolStripManager.Search) instead of reading this property
                // repeatedly.
                ToolStrip searchToolStrip = new ToolStrip()
                {
                    GripStyle = ToolStripGripStyle.Hidden,
                    Dock = DockStyle.Fill,
                    Anchor = ((AnchorStyles.Top | AnchorStyles.Left)),
                    Padding = new Padding(1, 0, 1, 0),
                    Stretch = true,
                };

                ExtendedToolStripLabel searchLabel = new ExtendedToolStripLabel
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    TextAlign = ContentAlignment.MiddleRight,
                    Dock = DockStyle.Left,
                    Text = Strings.Search,
                    Padding = new Padding(1, 1, 1, 0)
                };
                // make sure that control host top is aligned with top of search textbox

                ExtendedToolStripTextBox searchTextBox = new ExtendedToolStripTextBox
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    TextBoxTextAlign = HorizontalAlignment.Left,
                    Dock = DockStyle.Right,
                    // Mono keeps an item on the overflow while the strip measures its items (.NET first puts them all
                    // back): the label would then take the whole width and the text box would never come back.
                    Overflow = ToolStripItemOverflow.Never,
                    Padding = new Padding(1, 1, 1, 0)
                };
                searchToolStrip.Items.Add(searchTextBox);
                // The label is inserted at index 0 after the text box is added, so the order is
                // label, then text box.
                searchToolStrip.Items.Insert(0, searchLabel);


                ExtendedToolStripControlHost extendedToolStripControlHost = new ExtendedToolStripControlHost(searchToolStrip)
                {
                    Dock = DockStyle.Fill,
                };

                // Double-click selects everything only when there is text, so an empty box does
                // not flicker a selection.
                searchTextBox.DoubleClick += (sender, e) =>
                {
                    if (!string.IsNullOrWhiteSpace(searchTextBox.Text))
                    {
                        searchTextBox.SelectAll();
                    }
                };
                return extendedToolStripControlHost;
        }
        }

        #endregion </properties>

        #region <extended controls>

        // make sure that control host takes maximally available width and that width of items
        // is interpreted correctly
        #region <control host>-

        /// <summary>
        /// Extends the <see cref="ToolStripControlHost"/>.
        /// </summary>
        public class ExtendedToolStripControlHost : ToolStripControlHost
        {
            #region <constructor>

            /// <summary>
            /// Initializes a new instance of <see cref="ExtendedToolStripControlHost"/>.
            /// </summary>
            /// <param name="control">The control.</param>
            internal ExtendedToolStripControlHost(Control control) : base(control)
            {
            }
            #endregion </constructor>

            #region <methods>

            /// <summary>
            /// Gives the hosted search strip the host's size, as .NET's host does (Mono's keeps the control's own size).
            /// </summary>
            protected override void OnBoundsChanged()
            {
                base.OnBoundsChanged();
                if (Control != null && Control.Size != Size)
                    Control.Bounds = Bounds;
            }

            /// <summary>    
            /// Return the preferred size    
            /// </summary>  
            public override Size GetPreferredSize(Size constrainingSize)
            {
                // Fallback width: 400 plus four horizontal margins plus padding plus 15. With a
                // margin of 2+2 and zero padding this gives 400 + 16 + 15 = 431.
                Size size = new Size(400 + (4 * Margin.Horizontal) + Padding.Left + Padding.Right + 15, DefaultSize.Height);
            
                // Use default size if the owner is null
                if (Owner == null)
                    return size;
                // supress OnLayout when in ToolStripOverflow
                if (IsOnOverflow || (Owner.Orientation == Orientation.Vertical))
                    return size;
                // The host stretches to take the owner's width minus the overflow button and every
                // other visible item; it counts only its own margin, not its own width.
                int availableWidth = Owner.DisplayRectangle.Width;
                if (Owner.OverflowButton.Visible)
                    availableWidth = availableWidth - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
            
                foreach (ToolStripItem item in Owner.Items)
                {
                    if (!item.IsOnOverflow && item.Visible)
                    {
                        if (ReferenceEquals(item, this))
                            availableWidth -= item.Margin.Horizontal;
                        else
                            availableWidth = availableWidth - item.Width - item.Margin.Horizontal;
                    }
                }

                // Never shrinks below the fallback width, so a crowded strip pushes the host into
                // overflow instead of squeezing it.
                if (availableWidth < size.Width)
                    availableWidth = size.Width;
                var prefSize = base.GetPreferredSize(constrainingSize);
                prefSize.Width = availableWidth;
                return prefSize;
            }
            #endregion </methods>
        }
        #endregion

        // resizing of host controls seems to work but horizontal alignment doesn't
        #region <textbox>-
        internal class ExtendedToolStripTextBox : ToolStripTextBox
        {
            #region <fields>

            /// <summary>
            /// The text box always reports this fixed width, whatever space is available.
            /// </summary>
            internal const int DefaultWidth = 300;
            #endregion </fields>
            #region <methods>

            /// <summary>    
            /// Return the preferred size    
            /// </summary>  
            public override Size GetPreferredSize(Size constrainingSize)
            {
                return new Size(DefaultWidth, DefaultSize.Height);
            }

            /// <summary>
            /// Gives the text box the item's width, as .NET's host does (Mono's keeps the control's own size).
            /// </summary>
            protected override void OnBoundsChanged()
            {
                base.OnBoundsChanged();
                if (Control != null && Control.Width != Width)
                    Control.Bounds = new Rectangle(Bounds.X, Control.Top, Width, Control.Height);
            }
            /// <summary>
            /// The text-change and key down/up overrides are empty and do not call base, so base
            /// handlers and subscribers to those events are never run.
            /// </summary>
            protected override void OnTextChanged(EventArgs e)
            {
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                // Enter starts a search only when there is text and a search button is registered;
                // any other key does nothing here.
                if (e.KeyChar == '\r')
                {
                    SearchButton searchButton = PaymentComponentsManager.Instance.SearchButton;
                    if (!string.IsNullOrEmpty(Text) && searchButton != null)
                    {
                        // The static reference lets the search view read this box back.
                        SearchView.SearchTextBox = this;

                        //NavigateBarButton manual menu navigation
                        if (searchButton.GetNavigateButton() is NavigateBarButton navigateButton)
                        {
                            // set search text in GetMenuButton ViewPanel
                            if (searchButton.GetViewPanel() is SearchView searchView)
                            {
                                // The text is stored in the view before the navigation click so
                                // the view has it when it opens.
                                searchView.CurrentSearchText = Text;
                            }
                            navigateButton.PerformClick();
                            // Runs only when the navigate button is a NavigateBarButton; otherwise
                            // Enter does nothing.
                            searchButton.StartSearch();
                        }
                    }

                }
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
            }
            #endregion </methods>
        }
        #endregion

        // resizing of host controls seems to work but horizontal alignment doesn't
        #region <label>
        internal class ExtendedToolStripLabel : ToolStripLabel
        {
            #region <fields>
            /// <summary>
            /// The default width of the label.
            /// </summary>
            internal const int DefaultWidth = 100;
            #endregion </fields>
            #region <methods>

            /// <summary>    
            /// Return the preferred size    
            /// </summary>  
            public override Size GetPreferredSize(Size constrainingSize)
            {
                Size size = new Size(DefaultWidth, DefaultSize.Height);

                // Use default size if the owner is null
                if (Owner == null)
                {
                    return size;
                }
                // supress OnLayout when in ToolStripOverflow
                if (IsOnOverflow || (Owner.Orientation == Orientation.Vertical))
                {
                    return size;
                }
                int availableWidth = Owner.DisplayRectangle.Width;
                if (Owner.OverflowButton.Visible)
                {
                    availableWidth = availableWidth - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
                }

                foreach (ToolStripItem item in Owner.Items)
                {
                    // Unlike the host, this loop also subtracts the widths of hidden items that
                    // are not on the overflow.
                    if (!item.IsOnOverflow)
                    {
                        if (ReferenceEquals(item, this))
                        {
                            availableWidth -= item.Margin.Horizontal;
                        }
                        else
                        {
                            availableWidth = availableWidth - item.Width - item.Margin.Horizontal;
                        }
                    }
                }

                if (availableWidth < size.Width)
                {
                    availableWidth = size.Width;
                }
                var prefSize = base.GetPreferredSize(constrainingSize);
                prefSize.Width = availableWidth;
                return prefSize;
            }
            #endregion </methods>
        }
        #endregion
        #endregion </extended controls>
    }
}
