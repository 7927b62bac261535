/*
 * Keeps query results in memory so a repeated query string can be answered from an earlier result.
 * Add appends an entry stamped with the UTC time, Search returns the first entry with an exactly
 * equal query, and a timer drops entries that have outlived their lifetime. Successful results
 * live SuccessTtl seconds and failed ones FailTtl seconds.
 */
namespace Addins.Zoho
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using Addins.Crm;

    using UCClient;

    internal class Cache
    {
        internal int SuccessTtl { get; set; }

        internal int FailTtl { get; set; }

        internal List<Entry> Entries = new List<Entry>();

        /// <summary>
        /// Holding the timer in a field keeps it from being garbage collected, which would stop the
        /// cleanup.
        /// </summary>
        private Timer CacheCleaner;

        private readonly object sync = new object();

        internal Cache()
        {
            this.SuccessTtl = 600;
            this.FailTtl = 10;

            // Fires one second after construction and then every second. An entry can therefore
            // outlive its TTL by up to about a second: a failure created at t=0.5 s is kept at the
            // t=10 s tick and dropped at t=11 s.
            this.CacheCleaner = new Timer(
                (o) =>
                    {
                        // The lock spans the whole filter-and-replace, so an Add cannot land
                        // between the copy and the swap and be lost.
                        lock (this.sync)
                        if (this.Entries != null)
                        {
                            List<Entry> temp = new List<Entry>();

                            foreach (Entry entry in this.Entries)
                            {
                                if (!entry.Results.Success)
                                {
                                    if (entry.Created.AddSeconds(this.FailTtl) > DateTime.UtcNow)
                                    {
                                        temp.Add(entry);
                                    }
                                }
                                else
                                {
                                    if (entry.Created.AddSeconds(this.SuccessTtl) > DateTime.UtcNow)
                                    {
                                        temp.Add(entry);
                                    }
                                }
                            }

                            this.Entries = temp;
                        }
                    },
                null,
                1000,
                1000);
        }

        internal class Entry
        {
            internal string Query { get; set; }

            internal DateTime Created { get; set; }

            internal dbResult Results { get; set; }
        }

        internal void Add(string query, dbResult result)
        {
            lock (this.sync)
            {
                // Copies the list and swaps it in, so a search enumerating the old list is unaffected.
                List<Entry> list = new List<Entry>(this.Entries);
                list.Add(new Entry() { Query = query, Created = DateTime.UtcNow, Results = result });
                this.Entries = list;
            }
        }

        /// <summary>
        /// Takes no lock. It enumerates whichever list Entries holds at that moment, and that list
        /// is only ever replaced, never changed. It returns null when nothing matches.
        /// </summary>
        internal dbResult Search(string query)
        {
            foreach (Entry entry in this.Entries)
            {
                if (entry.Query.Equals(query))
                {
                    return entry.Results;
                }
            }

            return null;
        }
    }
}
