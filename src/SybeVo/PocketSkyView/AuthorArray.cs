/*
 * Groups authors into 11 inner lists: Clear rebuilds the 11 empty lists, Count totals the authors
 * across them, and BaseCount gives the number of lists.
 */
using System.Collections.Generic;

namespace SybeVo.PocketSkyView
{
    public class AuthorArray : List<List<Author>>
    {
        public AuthorArray()
        {
            Clear();
        }

        public new void Clear()
        {
            base.Clear();
            for (int i = 0; i < 11; i++)
            {
                this.Add(new List<Author>());
            }
            this.Capacity = 11;
        }

        /// <summary>
        /// Hides List.Count with new, so code holding a List&lt;List&lt;Author&gt;&gt; reference
        /// still gets the 11 lists.
        /// </summary>
        public new int Count
        {
            get
            {
                int count = 0;
                for (int i = 0; i < base.Count; i++)
                {
                    count += this[i].Count;
                }
                return count;
            }
        }

        public int BaseCount
        {
            get
            {
                return base.Count;
            }
        }
    }
}
