/*
 * A checkable site link with an icon and the name of the parser it belongs to.
 */
using System;
using System.Drawing;

namespace WordsBrowser
{
    public class SiteLinkImageView : SiteLinkView, IEquatable<SiteLinkImageView>
    {
        public Image Icon { get; set; }

        public string Parser { get; set; }

        #region IEquatable<SiteLinkImageView>

        /// <summary>
        /// Equality rests on Parser alone; Name, Link and Icon are ignored, and two null parsers
        /// compare equal.
        /// </summary>
        public bool Equals(SiteLinkImageView other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Parser == other.Parser;
        }

        #endregion

    }
}
