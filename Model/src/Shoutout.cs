/*
 * Holds a posted shoutout: its text, poster name and date, the target alias, its base comment ID
 * and flags for showing the user name, visibility and notification.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class Shoutout
    {
        public int ID { get; set; }
        public int BaseCommentID { get; set; }
        public string Description { get; set; }
        public string PostedByName { get; set; }
        public DateTime PostedDate { get; set; }
        public bool IsDisplayUserName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsNotifyToShoutoutUser { get; set; }
        public string ShoutoutToAlias { get; set; }

        /// <summary>
        /// Each instance starts with its own empty list of images, reachable only from inside this
        /// class.
        /// </summary>
        private List<Image> images = new List<Image>();
    }
}
