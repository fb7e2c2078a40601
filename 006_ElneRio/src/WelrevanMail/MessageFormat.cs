/*
 * Mailbox item stored in MainWindow.Messages; it extends MessageFormatModel only so that changing
 * its selection updates the window's bottom mail panel.
 */
using UIUtility.Models;
using ElneRio.Views;

namespace ElneRio.WelrevanMail
{
    public class MessageFormat : MessageFormatModel
    {
        private bool _isSelected = false;
        public MessageFormat(long id, string message, string subject, string time, int unread) :
            base(id, message, subject, time, unread)
        {
        }

        public MessageFormat()
            : base()
        { }

        public override bool isSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                this._isSelected = value;
                // Runs on every set, even when the value is unchanged, and before the change
                // notification; it requires MainWindow.mainWindow to exist.
                MainWindow.mainWindow.SwitchMailBottomPanel();
                base.OnPropertyChanged("isSelected");
            }
        }
    }
}
