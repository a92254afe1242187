// Stand-in for Microsoft.WindowsMobile.PocketOutlook (the phone's Outlook store). This machine has no e-mail accounts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    /// <summary>
    /// Always holds an empty account list, so EmailAccounts.Count is 0 and Dispose releases
    /// nothing.
    /// </summary>
    public class OutlookSession : IDisposable
    {
        readonly EmailAccountCollection accounts = new EmailAccountCollection();
        public EmailAccountCollection EmailAccounts { get { return accounts; } }
        public void Dispose() { }
    }

    public class EmailAccountCollection : IEnumerable<EmailAccount>
    {
        readonly List<EmailAccount> list = new List<EmailAccount>();
        public int Count { get { return list.Count; } }
        public EmailAccount this[int index] { get { return list[index]; } }
        public IEnumerator<EmailAccount> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class EmailAccount
    {
        public EmailAccount(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace Microsoft.WindowsMobile.PocketOutlook.Collections
{
    public static class PocketOutlookCollectionsPlaceholder { }
}
