/*
 * Carries the three text fields of the feedback form, each in a Property<string> whose typed
 * accessor reads and writes the same storage. FeedbackScreen sets Model to itself in Awake and
 * reads Subject, Message and Email when Send runs.
 */
using UiData;

namespace Fencing
{
    public class FeedbackScreenContext : Context, IModelReference
    {
        private readonly Property<string> _privateEmailProperty = new Property<string>();
        private readonly Property<string> _privateSubjectProperty = new Property<string>();
        private readonly Property<string> _privateMessageProperty = new Property<string>();
        
        public Property<string> EmailProperty
        {
            get { return _privateEmailProperty; }
        }
        
        public string Email
        {
            get { return EmailProperty.GetValue(); }
            set { EmailProperty.SetValue(value); }
        }
        
        public Property<string> SubjectProperty
        {
            get { return _privateSubjectProperty; }
        }
        
        public string Subject
        {
            get { return SubjectProperty.GetValue(); }
            set { SubjectProperty.SetValue(value); }
        }
        
        public Property<string> MessageProperty
        {
            get { return _privateMessageProperty; }
        }
        
        public string Message
        {
            get { return MessageProperty.GetValue(); }
            set { MessageProperty.SetValue(value); }
        }

        /// <summary>
        /// The setter is public, unlike those in the energy and friend contexts, because
        /// FeedbackScreen assigns Model in an object initializer.
        /// </summary>
        public object Model { get; set; }
    }
}
