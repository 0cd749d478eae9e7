/*
 * Orders and groups the core elements of a dependency matrix by Markov clustering. Core elements
 * are those that are not Integration and have HasAnyConnections. Perform builds a
 * column-normalized 0/1 link matrix over them. It then repeats Expand (the matrix to the fourth
 * power) and Inflate (power 2.6, columns renormalized) until the clusters read from the matrix
 * stop changing. On convergence it rewrites sequence and clusters in this order: cluster members,
 * then unclustered core elements, then unconnected elements, then integration elements. The matrix
 * and the element lists are instance fields filled by Perform.
 */
using System;
using System.Collections.Generic;

namespace DSMReferenceApp
{
    /* Markov cluster algorithm for clustering DSM blocks.
     * Based on implementation for SAP S4 in article https://dl.acm.org/doi/10.1145/3239235.3268922
     * 
     * This implementation also ignores integration blocks. No sense to present them in the result as ordered, because they 
     * doesn't produce any interactions. So, they remain marked as integration. Then we do sort sequences in order: 
     * normal blocks, orphan blocks, integration blocks.
     */

    public class MarkovClusterCalc
    {
        private Stack<int> _Stack = new Stack<int>();
        private Random _Rand = new Random();
        /// <summary>
        /// Core elements in the order found; a position in this list is that element's row and
        /// column in _Distances.
        /// </summary>
        private List<IElement> coreInx = new List<IElement>();
        /// <summary>
        /// Holds integration elements and elements without connections; these stay out of the
        /// matrix and are numbered last.
        /// </summary>
        private List<IElement> integInx = new List<IElement>();
        private List<IElement> orphansInx = new List<IElement>();

        private const double DAMPF = 0.5;

        private double[,] _Distances;
        private double[,] _Responsibility;
        private double[,] _Availability;
        /// <summary>
        /// Maps a matrix position to the element's Index; only the first coreInx.Count slots are
        /// filled, and the rest stay zero.
        /// </summary>
        private int[] _CoreIndex;
        private const int TERM_CHECK = 10;

        /// <summary>
        /// Returns true when the cluster reading repeats, and false if maxIters steps pass first;
        /// in that case sequence keeps each element's incoming Sequence and clusters stays all
        /// zero. Results are written at element Index, so each Index must lie in
        /// 0..elements.Count-1.
        /// </summary>
        public bool Perform(IList<IElement> elements, IList<IDependency> dependencies,
                            out int[] sequence, out int[] clusters, int minIters, int maxIters)
        {
            sequence = new int[elements.Count];
            clusters = new int[elements.Count];
            _CoreIndex = new int[elements.Count];
            int size;
            string prev;

            for (int i = 0; i < elements.Count; i++)
            {
                IElement e = elements[i];
                if (e.Integration || !e.HasAnyConnections())
                    integInx.Add(e);
                else
                {
                    _CoreIndex[coreInx.Count] = e.Index;
                    coreInx.Add(e);
                }
                // Copies the current order, so a run that never converges hands it back unchanged.
                sequence[i] = e.Sequence;
            }

            size = coreInx.Count;

            _Distances = new double[size, size];

            // distances - 1 if link, 0 if not
            for (int i = 0; i < size; i++)
            {
                foreach (IDependency d in coreInx[i].Dependencies)
                {
                    if (d.Torn)
                        continue;
                    // The search is bounded to size because the unfilled tail of _CoreIndex holds
                    // zeros, which would match an element whose Index is 0; targets outside the
                    // core set get no entry.
                    int r = Array.IndexOf(_CoreIndex, d.Element.Index, 0, size);
                    if (r < 0)
                        continue;

                    // The row is the source element and the column is the dependency target.
                    _Distances[i, r] = 1;
                }
            }

            // distance normalization and diagonal fill
            NormalizeColumns(_Distances);
            // Self-loops are set after normalizing. A column with two links therefore holds 0.5,
            // 0.5 and a 1 on the diagonal, summing to 2 until the first Inflate rescales it.
            SetDiagonal(_Distances, 1);

            Console.WriteLine("distances");
            for (int i = 0; i < size; i++)
            {
                string d = "";
                for (int j = 0; j < size; j++)
                    d += _Distances[i, j].ToString("F4") + ", ";
                Console.WriteLine(d);
            }

            int step = 0;
            // terminate counts consecutive repeats of the same cluster reading, and prev holds the
            // last reading as text.
            int terminate = 0;
            prev = "";

            // start clustering
            while (step < maxIters)
            {
                // expand
                _Distances = Expand(_Distances, 2, 0.001);

                Console.WriteLine("distances");
                for (int i = 0; i < size; i++)
                {
                    string d = "";
                    for (int j = 0; j < size; j++)
                        d += _Distances[i, j].ToString("F4") + ", ";
                    Console.WriteLine(d);
                }

                // inflate
                Inflate(_Distances, 2.6);

                // Clusters are read only from step minIters+1 on, which lets the matrix settle
                // before convergence is tested.
                if (step > minIters)
                {
                    // read clusters
                    List<List<int>> read_clusters = new List<List<int>>();
                    // Each row contributes the columns where it still holds more than 0.001. A set
                    // that overlaps an existing cluster is merged into the first such cluster;
                    // otherwise it starts a new one.
                    for (int i = 0; i < size; i++)
                    {
                        List<int> col_nodes = new List<int>();
                        for (int j = 0; j < size; j++)
                            if (_Distances[i, j] > 0.001)
                            {
                                col_nodes.Add(j);
                            }

                        if ((col_nodes.Count > 0) && (col_nodes.Count < size)) // 0 nodes connected - skip, all connected - also skip
                        { // find already existing set, merge with it or add new.

                            int exist_cluser = -1;
                            for (int c = 0; c < read_clusters.Count; c++)
                            {
                                for (int n = 0; n < read_clusters[c].Count; n++)
                                    if (col_nodes.Contains(read_clusters[c][n]))
                                    {
                                        exist_cluser = c;
                                        break;
                                    }
                                if (exist_cluser > -1)
                                    break;
                            }
                            // Merging adds only nodes not yet present, so a cluster keeps its
                            // first-seen node order, and that order later decides the sequence.
                            if (exist_cluser > -1)
                            {
                                for (int n = 0; n < col_nodes.Count; n++)
                                    if (!read_clusters[exist_cluser].Contains(col_nodes[n]))
                                        read_clusters[exist_cluser].Add(col_nodes[n]);
                            }
                            else
                                read_clusters.Add(col_nodes);
                        }
                    }

                    // detect if same as last time - wait several cycles and exit, sign of convergence
                    string _new = "";
                    // Serializes the reading so equal readings compare as equal strings; clusters
                    // {0,2} and {1} become "0,2,|1,|".
                    for (int c = 0; c < read_clusters.Count; c++)
                    {
                        for (int n = 0; n < read_clusters[c].Count; n++)
                        {
                            _new += read_clusters[c][n].ToString() + ",";
                        }
                        _new += "|";
                    }
                    // An empty reading never counts toward convergence: it falls to the else
                    // branch and resets terminate.
                    if (_new != "" && _new == prev)
                    {
                        // The first reading sets prev, and repeats raise terminate to 1, 2, 3 and
                        // 4. The fifth repeat, making six identical readings in a row, passes this
                        // test.
                        if (terminate > 3)
                        {
                            // Sequence numbers are then handed out from 1 upward across the blocks
                            // below.
                            Array.Clear(sequence, 0, sequence.Length); // happened - reset sequence, impose new ordering by clusters orders.
                            // write results
                            int sequ = 0;
                            Console.WriteLine("distances");
                            for (int i = 0; i < size; i++)
                            {
                                string d = "";
                                for (int j = 0; j < size; j++)
                                    d += _Distances[i, j].ToString("F4") + ", ";
                                Console.WriteLine(d);
                            }

                            for (int c = 0; c < read_clusters.Count; c++) // cluster by cluster output to resolve para-sequences.
                            {
                                for (int n = 0; n < read_clusters[c].Count; n++)
                                {
                                    // sequ runs on across clusters, and cluster numbers start at 1
                                    // so that 0 can mean no cluster.
                                    sequence[coreInx[read_clusters[c][n]].Index] = sequ + 1;
                                    clusters[coreInx[read_clusters[c][n]].Index] = c + 1;
                                    sequ++;
                                }
                            }
                            for (int i = 0; i < size; i++)
                            {
                                // Core elements that no cluster claimed keep cluster 0 and are
                                // placed after all clustered ones.
                                if (clusters[coreInx[i].Index] == 0) // unused
                                {
                                    sequence[coreInx[i].Index] = sequ + 1;
                                    sequ++;
                                }
                            }
                            // The two passes over integInx place unconnected non-integration
                            // elements first and integration elements after them, both with
                            // cluster 0.
                            for (int i = 0; i < integInx.Count; i++)
                            {
                                if (integInx[i].Integration)
                                    continue;

                                sequence[integInx[i].Index] = sequ + 1;
                                clusters[integInx[i].Index] = 0;
                                sequ++;
                            }
                            for (int i = 0; i < integInx.Count; i++)
                            {
                                if (!integInx[i].Integration)
                                    continue;

                                sequence[integInx[i].Index] = sequ + 1;
                                clusters[integInx[i].Index] = 0;
                                sequ++;
                            }
                            return true;
                        }
                        terminate++;
                    }
                    else
                    {
                        prev = _new;
                        terminate = 0;
                    }
                }
                step++;
            }
            // maxIters was reached without a stable reading.
            return false;
        }

        /// <summary>
        /// Squares the matrix n times: n = 2 gives A² and then (A²)² = A⁴. Each product is a new
        /// array, and entries below tol become 0.
        /// </summary>
        private double[,] Expand(double[,] a, int n, double tol)
        {
            double[,] A = a;
            for (int i = 0; i < n; i++)
                A = Multiply(A, A, tol);
            return A;
        }

        /// <summary>
        /// Works in place: raises each entry to the power r and rescales its column to sum to 1.
        /// With r = 2.6, a column of 0.8 and 0.2 becomes about 0.560 and 0.015, then about 0.974
        /// and 0.026, which strengthens the dominant entry. All-zero columns are left unchanged.
        /// </summary>
        private void Inflate(double[,] a, double r)
        {
            int s = a.GetLength(0);

            for (int j = 0; j < s; j++) // Columns
            {
                double colsum = 0;

                for (int k = 0; k < s; k++) // Rows
                {
                    a[k, j] = Math.Pow(a[k, j], r);
                    colsum += a[k, j];
                }

                if (colsum > 0)
                {
                    for (int k = 0; k < s; k++)
                        a[k, j] /= colsum;
                }
            }
        }

        /// <summary>
        /// Scales each column to sum to 1, so a column with three links becomes three entries of
        /// 1/3; empty columns stay zero.
        /// </summary>
        private void NormalizeColumns(double[,] a)
        {
            int s = a.GetLength(0);

            for (int j = 0; j < s; j++) // Columns
            {
                double colsum = 0;

                for (int k = 0; k < s; k++)
                    colsum += a[k, j];

                if (colsum > 0)
                {
                    for (int k = 0; k < s; k++)
                        a[k, j] /= colsum;
                }
            }
        }
        private void SetDiagonal(double[,] a, double val)
        {
            int size = a.GetLength(0);
            for (int i = 0; i < size; i++)
                a[i, i] = val;
        }

        /// <summary>
        /// Square product of a and b over a.GetLength(0). Terms whose a factor is below tol are
        /// skipped and results below tol are zeroed, which keeps the matrix sparse.
        /// </summary>
        private double[,] Multiply(double[,] a, double[,] b, double tol)
        {
            int size = a.GetLength(0);
            double[,] res = new double[size, size];

            for (int i = 0; i < size; i++)
                for (int j = 0; j < size; j++)
                {
                    for (int n = 0; n < size; n++) // rows a , cols b
                    {
                        if (Math.Abs(a[i, n]) < tol || Math.Abs(a[i, n]) < tol)
                            continue;
                        res[i, j] += a[i, n] * b[n, j];
                    }
                    if (res[i, j] < tol)
                        res[i, j] = 0;

                }
            return res;
        }

    }
}
