/*
 * Orders core elements so that strongly related ones sit next to each other, then groups
 * neighbours into clusters. Perform builds a 0/1 strength matrix with 2 on the diagonal and turns
 * it into a symmetric similarity matrix of summed square roots. It grows an order by greedy
 * insertion, each time placing an unused element where CalcME is highest. The order becomes
 * sequence numbers 1..CE, followed by unconnected and then integration elements. Adjacent pairs
 * whose CalcME exceeds 0.2 form clusters.
 */
using System;
using System.Collections.Generic;

namespace DSMReferenceApp
{
    public class McCormickClusterCalc
    {
        private Stack<int> _Stack = new Stack<int>();
        private Random _Rand = new Random();

        /// <summary>
        /// Core elements; a position in this list indexes _Strengths and _Products.
        /// </summary>
        private List<IElement> coreElements = new List<IElement>();
        /// <summary>
        /// Integration and unconnected elements, which are numbered after the core ones.
        /// </summary>
        private List<IElement> integElements = new List<IElement>();

        private const double DAMPF = 0.5;

        private double[,] _Strengths;
        private double[,] _Products;
        private double[,] _Responsibility;
        private double[,] _Availability;
        private int[] _CoreIndex;
        private const int TERM_CHECK = 10;

        /// <summary>
        /// Always returns true; sequence and clusters are written at element Index.
        /// </summary>
        public bool Perform(IList<IElement> elements, IList<IDependency> dependencies,
                            out int[] sequence, out int[] clusters, int minIters, int maxIters)
        {
            sequence = new int[elements.Count];
            clusters = new int[elements.Count];
            _CoreIndex = new int[elements.Count];

            for (int i = 0; i < elements.Count; i++)
            {
                IElement e = elements[i];
                if (e.Integration || !e.HasAnyConnections())
                    integElements.Add(e);
                else
                {
                    _CoreIndex[coreElements.Count] = e.Index;
                    coreElements.Add(e);
                }
                sequence[i] = e.Sequence;
            }

            int CE = coreElements.Count;

            _Strengths  = new double[CE, CE];
            _Products  = new double[CE, CE];

            List<int> order = new List<int>();
            List<int> unused = new List<int>();

            // strengths
            for (int i = 0; i < CE; i++)
            {
                foreach (IDependency d in coreElements[i].Dependencies)
                {
                    if (d.Torn || d.Element.Integration)
                        continue;
                    int r = Array.IndexOf(_CoreIndex, d.Element.Index);
                    if (r < 0)
                        continue;

                    _Strengths[i, r] = 1;
                }
                // The diagonal weight 2 makes an element's own row count for more than a single
                // link in the products below.
                _Strengths[i, i] = 2;
            }

            // products
            for (int i = 0; i < CE; i++)
            {
                // Products[i,j] sums sqrt(S[i,k]·S[j,k]) over k, so it is symmetric and grows with
                // shared links. If a and b are linked both ways with no other links, Products[a,a]
                // = 2 + 1 = 3 and Products[a,b] = √2 + √2 ≈ 2.83.
                for (int j = 0; j < CE; j++)
                {
                    _Products[i, j] = 0;
                    for (int k = 0; k < CE; k++)
                        _Products[i, j] += Math.Sqrt(_Strengths[i, k] * _Strengths[j, k]);
                }
            }

            // initial order
            order.Add(0);
            for (int i = 1; i < CE; i++)
                unused.Add(i);

            // Each round tries every unused element in every slot and inserts the one with the
            // highest CalcME. The strict > keeps the first best found, and if nothing scores above
            // 0 the first unused element goes to the front.
            while (unused.Count > 0)
            {
                int bestIndex = 0;
                double best = 0;
                int bestOrder = 0;

                for (int i = 0; i < unused.Count; i++)
                {
                    // Slot 0 is tried only once two elements are placed, and j equal to
                    // order.Count appends at the end.
                    if (order.Count > 1)
                    {
                        order.Insert(0, unused[i]);
                        double mel = CalcME(order, _Products);
                        order.RemoveAt(0);

                        if (mel > best)
                        {
                            best = mel;
                            bestOrder = 0;
                            bestIndex = i;
                        }
                    }
                    for (int j = 1; j <= order.Count; j++)
                    {
                        order.Insert(j, unused[i]);
                        double mel = CalcME(order, _Products);
                        order.RemoveAt(j);

                        if (mel > best)
                        {
                            best = mel;
                            bestOrder = j;
                            bestIndex = i;
                        }
                    }
                }
                order.Insert(bestOrder, unused[bestIndex]);
                unused.RemoveAt(bestIndex);
            }

            int index = 1;
            for (int i = 0; i < CE; i++)
            {
                // order holds core positions, and _CoreIndex maps them to element Index.
                sequence[_CoreIndex[order[i]]] = index;
                index++;
            }

            for (int i = 0; i < integElements.Count; i++)
            {
                if (integElements[i].Integration)
                    continue;

                sequence[integElements[i].Index] = index;
                index++;
            }
            for (int i = 0; i < integElements.Count; i++)
            {
                if (!integElements[i].Integration)
                    continue;

                sequence[integElements[i].Index] = index;
                index++;
            }
            if (CE > 0)
            {
                // Each boundary is the CalcME of one adjacent pair. In the example above it is
                // 2·2.83 / (3 + 3 + 2·2.83) ≈ 0.485, while a pair with no shared links scores 0.
                double[] boundaries = new double[CE - 1];
                List<int> pair = new List<int>();
                for (int i = 0; i < CE - 1; i++)
                {
                    pair.Clear();
                    pair.Add(order[i]);
                    pair.Add(order[i + 1]);
                    boundaries[i] = CalcME(pair, _Products);
                }

                int cluster = 0;
                bool added = false;
                // A run of boundaries above 0.2 shares one cluster number, and a break starts a
                // new one. Boundaries of 0.5, 0.3, 0.1 and 0.4 put order positions 0–2 in cluster
                // 1 and positions 3–4 in cluster 2. Elements outside any run keep 0.
                for (int i = 0; i < CE - 1; i++)
                {
                    if (boundaries[i] > 0.2)
                    {
                        if (!added)
                            cluster++;

                        clusters[_CoreIndex[order[i]]] = cluster;
                        clusters[_CoreIndex[order[i + 1]]] = cluster;
                        added = true;
                    }
                    else
                    {
                        added = false;
                    }
                }
            }

            return true;
        }


        /*
        ME calculation based on different sequences.
        a-b-c
        */
        private double CalcME(List<int> order, double[,] matrix)
        {
            // Ratio of neighbour weight to total weight. s adds each element's entries for its
            // left and right neighbours, so every adjacent pair counts in both directions, and sum
            // covers all pairs including the diagonal. An all-zero block, or an empty order,
            // returns 0.
            double s = 0;
            for (int i = 0; i < order.Count; i++)
            {
                if (i > 0)
                    s += matrix[order[i], order[i - 1]];
                if (i < order.Count - 1)
                    s += matrix[order[i], order[i + 1]];
            }
            double sum = 0;
            for (int i = 0; i < order.Count; i++)
            {
                for (int j = 0; j < order.Count; j++)
                {
                    sum += matrix[order[i], order[j]];
                }
            }
            if (sum == 0)
                return 0;
            return s / sum;
        }


    }
}
