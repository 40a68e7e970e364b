/*
 * Describes a message button by title, color and optional action; the one-argument constructor
 * leaves Action null, and neither constructor sets Color.
 */
using System;

namespace AlreRia.Core.Data
{
    public class MessageButtonData
    {
        public string Title;
        public string Color;
        public Action Action;

        public MessageButtonData(string title) : this(title, null)
        {}

        public MessageButtonData(string title, Action action)
        {
            this.Title = title;
            this.Action = action;
        }
    }
}
