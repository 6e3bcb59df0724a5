/*
 * Holds a candidate built from an e-mail, a display name and named files, sorting each file into
 * Resumes or Attachments and validating names and e-mail for data-bound views through
 * IDataErrorInfo. Resumes keeps at most one added item, and any extras move to Attachments.
 * Classification uses ResumeResolver, which also matches the last name, so the constructor chain
 * sets the name before any file is added.
 */
using EvlaLio.Exceptions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Net.Mail;

namespace EvlaLio.Model
{
    internal class Candidate : IDataErrorInfo, INotifyPropertyChanged
    {
        private string _firstName;
        private string _lastName;
        private string _mail;

        /// <summary>
        /// Set only by the constructor that takes files; the other two constructors leave it null,
        /// and AddAttachment depends on it.
        /// </summary>
        private ResumeResolver ResumeResolver { get; set; }

        public int Id { get; set; }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                RaisePropertyChanged("FirstName");
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                RaisePropertyChanged("LastName");
            }
        }

        public string Mail
        {
            get { return _mail; }
            set
            {
                _mail = value;
                RaisePropertyChanged("Mail");
            }
        }

        /// <summary>
        /// Raised by TakePartInRecruitment with empty event arguments when a handler is attached.
        /// </summary>
        public event EventHandler RecruitmentRequest;

        public IList<Attachment> Attachments { get; private set; }
        public ObservableCollection<Attachment> Resumes { get; private set; }

        public Candidate()
        {
            Attachments = new List<Attachment>();
            Resumes = new ObservableCollection<Attachment>();
            Resumes.CollectionChanged += new NotifyCollectionChangedEventHandler(Resumes_CollectionChanged);
        }

        /// <summary>
        /// Keeps Resumes to one item: when an add pushes the count above one, the new items move to
        /// Attachments. Example: a first resume stays, and a second one added later lands in
        /// Attachments.
        /// </summary>
        private void Resumes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && Resumes.Count > 1)
            {
                foreach (var a in e.NewItems)
                {
                    Resumes.Remove(a as Attachment);
                    Attachments.Add(a as Attachment);
                }
            }
        }

        public Candidate(string email, string name)
            : this()
        {
            Mail = email;

            // Splits on single spaces: "Anna Maria Nowak" gives FirstName "Anna" and LastName
            // "Maria", and later words are dropped; a one-word name leaves LastName null.
            string[] names = name.Split(' ');

            FirstName = names[0];

            if (names.Length > 1)
            {
                LastName = names[1];
            }
        }

        public Candidate(string email, string name, IDictionary<string, byte[]> attachments)
            : this(email, name)
        {
            ResumeResolver = new ResumeResolver(this);

            foreach (var p in attachments)
            {
                AddAttachment(p);
            }
        }

        private void AddAttachment(KeyValuePair<string, byte[]> item)
        {
            Attachment attachment = new Attachment(item.Key, item.Value);

            if (ResumeResolver.TreatAsResume(item.Key))
            {
                Resumes.Add(attachment);
                return;
            }

            Attachments.Add(attachment);
        }

        /// <summary>
        /// Looks in Attachments first and touches Resumes only when the item was not found there;
        /// matching is by reference, since Attachment does not override Equals.
        /// </summary>
        public void RemoveAttachmentOrResume(Attachment attachment)
        {
            if (!Attachments.Remove(attachment))
            {
                Resumes.Remove(attachment);
            }
        }

        internal void TakePartInRecruitment(int recruitmentId)
        {
            if (RecruitmentRequest != null)
			{
                RecruitmentRequest(this, EventArgs.Empty);
			}
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", FirstName, LastName);
        }

        public string Error { get; set; }

        /// <summary>
        /// IDataErrorInfo indexer: each read validates the named property and stores the message in
        /// Error, so Error reflects the last property queried; an empty message means valid.
        /// </summary>
        public string this[string property]
        {
            get
            {
                Error = Validate(property);
                return Error;
            }
        }

        /// <summary>
        /// Accepts a lambda such as x =&gt; x.Mail; a body that is not a plain member access yields
        /// false without validating.
        /// </summary>
        public bool Validate(Expression<Func<Candidate, string>> prop)
        {
            var member = prop.Body as MemberExpression;
            var valid = false;

            if (member != null)
            {
                valid = string.IsNullOrEmpty(Validate(member.Member.Name));
            }

            return valid;
        }

        /// <summary>
        /// Unknown, null or empty property names produce an empty message, which callers treat as
        /// valid.
        /// </summary>
        private string Validate(string prop)
        {
            var validation = string.Empty;
            if (!string.IsNullOrEmpty(prop))
            {
                switch (prop)
                {
                    case "FirstName":
                        if (string.IsNullOrWhiteSpace(_firstName))
                        {
                            validation = Strings.ProvideFirstName;
                        }
                        break;

                    case "LastName":
                        if (string.IsNullOrWhiteSpace(_lastName))
                        {
                            validation = Strings.ProvideLastName;
                        }
                        break;

                    // Constructing MailAddress throws for null, empty or malformed text, and any
                    // such exception maps to the e-mail message.
                    case "Mail":
                        try
                        {
                            new MailAddress(_mail);
                        }
                        catch (Exception)
                        {
                            validation = Strings.ProvideEmail;
                        }
                        break;
                }
            }

            return validation;
        }

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal bool IsValid()
        {
            // The non-short-circuit & runs all three checks; the result is true only when first
            // name, last name and e-mail all pass.
            return (Validate(x => x.FirstName) &
                    Validate(x => x.LastName) &
                    Validate(x => x.Mail));
        }

        /// <summary>
        /// Copies every resume across, then Clear raises a Reset, which the Resumes handler ignores
        /// because it reacts only to adds.
        /// </summary>
        internal void MoveResumesToAttachments()
        {
            foreach (var r in Resumes)
            {
                Attachments.Add(r);
            }

            Resumes.Clear();
        }
    }
}
