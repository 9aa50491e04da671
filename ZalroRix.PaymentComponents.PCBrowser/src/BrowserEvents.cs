/*
 * Carries event data for a web browser control: a command's enabled state, a completed document
 * with its URL, and a request to open a new window. Each class copies its constructor arguments
 * into fields, and public properties read and overwrite those fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCBrowser
{
    public class CommandStateChangeEventArgs : EventArgs
    {
        private long command;
        private bool enable;

        /// <summary>
        /// enable is passed by ref, but only its value is copied, so later changes to Enable do not
        /// reach the caller's variable.
        /// </summary>
        public CommandStateChangeEventArgs( long command, ref bool enable )
		{
            this.command  = command;
            this.enable   = enable;
		}

		public long Command
		{
            get
            {
                return this.command;
            }

            set
            {
                this.command = value;
            }
        }
        public bool Enable
		{
			get
			{
				return this.enable;
			}

			set
			{
				this.enable = value;
			}
        }
	}

	public class DocumentCompleteEventArgs : EventArgs
	{
        private object ppDisp;
        private object url;

		public object PPDisp
		{
            get
            {
                return this.ppDisp;
            }

            set
            {
                this.ppDisp = value;
            }
        }
		public object Url
		{
			get
			{
                return this.url;
			}

			set
			{
                this.url = value;
			}
		}
        public DocumentCompleteEventArgs(object ppDisp, object url)
        {
            this.ppDisp = ppDisp;
            this.url    = url;
        }
	}
    public class NewWindow2EventArgs : CancelEventArgs
    {
        private object ppDisp;
        /// <summary>
        /// Both ref arguments are only copied, so setting Cancel or PPDisp later changes just this
        /// object, and the raiser must read it back to see a handler's answer. BrowserPanel's
        /// NewWindow2 handler fills PPDisp this way.
        /// </summary>
        public NewWindow2EventArgs(ref object ppDisp, ref bool cancel)
        {
            this.ppDisp = ppDisp;
            this.Cancel = cancel;
        }

        public object PPDisp
        {
            get
            {
                return this.ppDisp;
            }

            set
            {
                this.ppDisp = value;
            }
        }
    }
}
