using Utility.Model;

namespace UIUtility.Models
{
    /// <summary>
    /// A mailbox message as the views show it. One made with () has null Subject, Message and Time.
    /// </summary>
    public class MessageFormatModel : ModelBase
    {
        private long id;
        private string subject;
        private string message;
        private string time;
        private int unread;
        private string fontProp;

        public MessageFormatModel()
        {
        }

        public MessageFormatModel(long id, string message, string subject, string time, int unread)
        {
            this.id = id;
            this.message = message;
            this.subject = subject;
            this.time = time;
            this.unread = unread;
        }

        public long Id
        {
            get { return id; }
            set { id = value; OnPropertyChanged("Id"); }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; OnPropertyChanged("Subject"); OnPropertyChanged("SubjectProp"); }
        }

        public string Message
        {
            get { return message; }
            set { message = value; OnPropertyChanged("Message"); OnPropertyChanged("MessageProp"); }
        }

        public string Time
        {
            get { return time; }
            set { time = value; OnPropertyChanged("Time"); }
        }

        /// <summary>
        /// 1 while the message is unread, else 0.
        /// </summary>
        public int Unread
        {
            get { return unread; }
            set { unread = value; OnPropertyChanged("Unread"); }
        }

        /// <summary>
        /// The font weight of the message in the list: "Bold" while unread, else "Normal".
        /// </summary>
        public string FontProp
        {
            get { return fontProp; }
            set { fontProp = value; OnPropertyChanged("FontProp"); }
        }

        public string SubjectProp
        {
            get { return subject; }
        }

        public string MessageProp
        {
            get { return message; }
        }

        public virtual bool isSelected { get; set; }
    }
}
