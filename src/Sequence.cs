/*
 * Holds a named ordering of integers that starts as the identity 0 to count-1 and is rearranged by
 * swapping two positions. AdjustLength builds a resized copy and leaves this instance unchanged.
 */
namespace DSMReferenceApp
{
    public class Sequence : ISequence
    {
        private string _Name;
        private int[] _Order;

        public string Name { get { return _Name; } set { _Name = value; } }
        /// <summary>
        /// Returns the live array, so callers can write into it, as AdjustLength does when filling
        /// the copy.
        /// </summary>
        public int[] Order { get { return _Order; } }

        public Sequence()
        {
            _Name = "Empty";
            _Order = new int[0];
        }

        public Sequence(string name, int count)
        {
            _Name = name;
            _Order = new int[count];
            Reset();
        }

        public void Reset()
        {
            for (int i = 0; i < _Order.Length; i++) _Order[i] = i;
        }

        public void Exchange(int i, int j)
        {
            // Out-of-range or equal indices return silently instead of throwing.
            if (i < 0 || j < 0 || i >= _Order.Length || j >= _Order.Length || i == j) return;
            int t = _Order[i]; _Order[i] = _Order[j]; _Order[j] = t;
        }

        public ISequence AdjustLength(int newlen)
        {
            var adj = new Sequence(_Name, newlen);
            for(int i=0;i<newlen;i++)
            {
                // Growing [2,0,1] to length 5 gives [2,0,1,3,4].
                if (i < _Order.Length) adj.Order[i] = _Order[i];
                else adj.Order[i] = i; // Identity for newly added
            }
            return adj;
        } // returns an equivalent sequence, with new length adjusted. 
    }
}
