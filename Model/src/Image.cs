/*
 * Holds one picture as raw bytes, with a title, a type string and the ID of the base comment it
 * belongs to. Each property reads or writes its backing field directly, with no checks, so null
 * strings, null arrays and any integer are accepted.
 */
using System;

namespace Model
{
    public class Image
    {
        private int _baseCommentId;
        private string _title;
        private byte[] _imageBlob;
        private string _type;

        public Image()
        {
        }

        public Image(int baseCommentID, string title, string type, byte[] imageBlob)
        {
            this.BaseCommentID = baseCommentID;
            this.Title = title;
            this.Type = type;
            this.ImageBlob = imageBlob;
        }

        public int BaseCommentID
        {
            get { return _baseCommentId; }
            set { _baseCommentId = value; }
        }

        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public byte[] ImageBlob
        {
            get { return _imageBlob; }
            // Stores the caller's array reference itself, so later changes to that array show
            // through ImageBlob.
            set { _imageBlob = value; }
        }

        public String Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
