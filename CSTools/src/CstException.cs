/*
 * Application exception that carries three text parts (place, cause and issue), which
 * MessageInRows shows one per line. ErrMessage and ChainExeption change the same object and return
 * it, so they can be used inline in a throw statement.
 */
using System;

namespace CSTools
{
    public class CstException : ApplicationException
    {
        private string causa;
        private string place;
        private string issue;
        public string Causa { get { return causa; } set { causa = value; } }
        public string Place { get { return place; } set { place = value; } } // method name
        public string Issue { get { return this.issue; } set { this.issue = value; } }
        public string MessageInRows { get { return "Causa: " + causa + "\r\n" + "Place: " + place + "\r\n" + "Issue: " + issue ; } }
        public CstException(string place)
        {
            this.causa = "";
            this.place = place;
            this.issue = "";
        }
        public CstException(string place, string causa)
        {
            this.causa = causa;
            this.place = place;
            this.issue = "";
        }
        public CstException ErrMessage(string causa, string issue)
        {
            this.causa = causa;
            this.issue = issue;
            return this;
        }
        /// <summary>
        /// Joins each part to the inner exception's matching part with " ~ ". Example: an outer
        /// place "Load" and an inner place "Read" give "Load ~ Read". Causa and issue come from the
        /// arguments rather than from the outer object.
        /// </summary>
        public CstException ChainExeption(CstException e, string causa, string issue)
        {
            this.place = place + " ~ " + e.Place;
            this.causa = causa + " ~ " + e.Causa;
            this.issue = issue + " ~ " + e.Issue;
            return this;
        }
    }
}
