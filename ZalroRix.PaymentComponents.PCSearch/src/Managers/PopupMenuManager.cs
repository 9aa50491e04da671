using System;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCSearch.PopupMenus;
using ZalroRix.PaymentComponents.PCSearch.PopupMenus.Payment;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    /// <summary>
    /// Handles the popup menu entries for the <see cref="DataGridView"/> in <see cref="DlgSearch"/>.<br/>
    /// Creates the right popup menu items from the available features and preconditions.<br/>
    /// See: <see cref="SearchControl.GridViewCellMouseClickHandler"/>.
    /// </summary>
    internal class PopupMenuManager : ManagerBase
    {
        /// <summary>
        /// Creates the right popup menu items for the DataGridView.
        /// </summary>
        /// <param name="contextMenuStrip">The context menu strip used in the DataGridView.</param>
        /// <param name="id">The id of the note to configure the popup menu.</param>
        /// <param name="view">The DataGridView holding the row.</param>
        /// <param name="row">The row to show the popup menu for.</param>
        internal static void ConfigurePopupMenu(ContextMenuStrip contextMenuStrip, Guid id, DataGridView view, DataGridViewRow row)
        {
            var result = FindSearchResult(id);
            if (contextMenuStrip == null || result == null)
            {
                return;
            }

            // Items are cleared on every right-click, so entries from the previous row never
            // remain.
            contextMenuStrip.Items.Clear();

            // row delete handler to delete the row after the database access of the menu.
            Action handleRowDelete = DeleteCurrentRowFromView(view, row);

            switch (result.TableName)
            {
                case "VWArchiv":
                    {
                        new ReactivatwelleTroMenuItem(contextMenuStrip, result);

                        new CreateStandingOrderFromArchibedPaymentMenuItem(contextMenuStrip, result);

                        new DeletwelleTroMenuItem(contextMenuStrip, result, handleRowDelete);
                    }
                    break;

                case "VWPayment":
                    {
                        new CreatwelleTroMenuItem(contextMenuStrip, result, Strings.NewPayment, Images.page_add);

                        new EditPaymentMenuItem(contextMenuStrip, result);

                        new CreateStandingOrderFromPaymentMenuItem(contextMenuStrip, result);

                        new DeletwelleTroMenuItem(contextMenuStrip, result, handleRowDelete);

                        new DuplicatwelleTroMenuItem(contextMenuStrip, result, Strings.DuplicatwelleTro, Images.page_copy);

                        new ArchivwelleTroMenuItem(contextMenuStrip, result, Strings.ArchivwelleTro, Images.page_white_database);

                        new TransferPaymentMenuItem(contextMenuStrip, view, result, Strings.TransferPayment, Images.page_white_put, handleRowDelete);
                    }
                    break;

                case "Beneficiary":
                    {
                        new EditBeneficiaryMenuItem(contextMenuStrip, result);

                        new CreateNewPaymentFromBeneficiaryMenuItem(contextMenuStrip, result);

                        new DeleteBeneficiaryMenuItem(contextMenuStrip, result, handleRowDelete);
                    }
                    break;
                
                case "Account":
                    
                    break;

                case "AccountMovement":
                    
                    break;

                case "EsrFile":
                    
                    break;

                default:
                    
                    break;
            }

            // Tables with no entries, such as accounts, movements and files, leave the menu
            // disabled rather than showing an empty popup.
            contextMenuStrip.Enabled = contextMenuStrip.Items.Count > 0;
        }

        /// <summary>
        /// Deletes current row from <paramref name="view"/>. This method is called when the database call is succeeded.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="row"></param>
        private static Action DeleteCurrentRowFromView(DataGridView view, DataGridViewRow row)
        {
            return () =>
            {
                // A null view or row turns the callback into a no-op.
                if ( view != null && row != null ) 
                { 
                    view.Rows.Remove(row);
                }
            };
        }
    }
}
