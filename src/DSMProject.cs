using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using Calnoza.Utils.IO;

namespace DSMReferenceApp
{
    /// <summary>
    /// Represents an SDSM project.
    /// </summary>
    public class DSMProject
    {
        // List of IElements
        private IList<IElement> _Elements;
        // List of IAttributes
        private IList<IAttribute> _Attributes;
        // Project title
        private string _Title;
        ///<summary>
        /// Gets or sets the project title.
        ///</summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
        /// <summary>
        /// Gets the list of elements that make up the project.
        /// </summary>
        public IList<IElement> Elements
        {
            get
            {
                return _Elements;
            }
        }
        /// <summary>
        /// Gets the list of elements used as attributes.
        /// </summary>
        public IList<IAttribute> Attributes
        {
            get
            {
                return _Attributes;
            }
        }
        ///<summary>
        /// Gets the number of elements in the project.
        ///</summary>
        public int Count
        {
            get
            {
                return _Elements.Count;
            }
        }
        // List of alternative sequences
        private IList<ISequence> _Sequences;
        ///<summary>
        /// Gets the list of available sequences.
        ///</summary>
        public IList<ISequence> Sequences
        {
            get
            {
                return _Sequences;
            }
        }
        // Flags when the project has been changed since the last file save.
        private bool _Updated;
        /// <summary>
        /// Gets or sets if the project has been updated since the last file save.
        /// </summary>
        public bool Updated
        {
            get
            {
                return _Updated;
            }
            set
            {
                _Updated = value;
            }
        }
        /// <summary>
        /// Gets or sets if the exisitng file is multidomain
        /// </summary>
        public bool MultiDomain { get; set; }
        /// <summary>
        /// Gets the element at a given index.
        /// </summary>
        /// <param name="index">index of the element of interest</param>
        /// <returns>element at selected index</returns>
        public IElement this[int index]
        {
            get
            {
                return _Elements[index];
            }
        }
        /// <summary>
        /// Create a new instance of a DSMProject.
        /// </summary>
        // Constructor
        public DSMProject()
        {
            // Zero the project title
            _Title = "";
            // Create the lists
            _Elements = new List<IElement>();
            _Sequences = new List<ISequence>();
            _Attributes = new List<IAttribute>();
            // A new project counts as unsaved until it is written or read from a file.
            _Updated = true;
        }
        /// <summary>
        /// Set indecies of elements and attributes to be sequential list indecies, starting at 0.
        /// </summary>
        public void SetIndices()
        {
            // Count the elements
            for (int em = 0; em < _Elements.Count; em++)
                _Elements[em].Index = em;
            for (int at = 0; at < _Attributes.Count; at++)
            {
                _Attributes[at].Index = at;
                // Attribute IDs follow position, so removing or reordering attributes changes the
                // letters given by this call.
                _Attributes[at].ID = Lettercode(at + 1);
            }
        }
        /// <summary>
        /// Turns a 1-based number into letters: 1 gives "A", 26 gives "Z" and 27 gives "AA". Zero
        /// or a negative number gives an empty string.
        /// </summary>
        private string Lettercode(int i)
        {
            string r = "";
            while (i > 0)
            {
                r = r + ((char)(((i - 1) % 26) + 65)).ToString();
                i = (i - 1) / 26;
            }
            return r;
        }
        // Called by file open to add a new element to the list, return index
        /// <summary>
        /// Add a new element to the end of the element list.
        /// </summary>
        /// <param name="element">new element to add</param>
        /// <returns>index added element</returns>
        public int AddElement(IElement element)
        {
            _Elements.Add(element);
            element.Index = (_Elements.Count - 1);
            _Updated = true;
            return element.Index;
        }
        // Remove an element and update indecies
        /// <summary>
        /// Remove a element from the element list.  Indecies are updated.
        /// </summary>
        /// <param name="index">index of element to remove</param>
        public void RemoveAt(int index)
        {
            // Dependencies in both directions are gathered before removal, so the collections
            // being enumerated are not changed while removing. The Contains check keeps a
            // dependency that appears in both lists from being removed twice.
            IElement el = _Elements[index];
            // Remove dependencies
            List<IDependency> rmat = new List<IDependency>();
            foreach (IDependency d in el.Dependencies)
                rmat.Add(d);
            foreach (IDependency d in el.BackDependencies)
            {
                if (!rmat.Contains(d))
                    rmat.Add(d);
            }
            foreach (IDependency d in rmat)
                d.Remove();
            // Remove attribute references
            List<IAttributeDependency> attrlist = new List<IAttributeDependency>();
            foreach (IAttributeDependency a in el.Attributes)
                attrlist.Add(a);
            foreach (IAttributeDependency a in attrlist)
                a.Remove();
            _Elements.RemoveAt(index);
            for (int i = 0; i < _Elements.Count; i++)
            {
                // The list has already shifted down, so elements from the removed position onward
                // move down by one index.
                if (i >= index)
                    _Elements[i].Index--;
                // Sequence values above the removed element's value move down by one, keeping them
                // 1 to Count without a gap.
                if (_Elements[i].Sequence >= (el.Sequence + 1))
                    _Elements[i].Sequence--;
            }
            _Updated = true;
        }

        // Used to initialize, sets to the element order in the csv file
        /// <summary>
        /// Updates element sequence to match order in the file.
        /// </summary>
        public void OrignialSequence()
        {
            // Sequence values start at 1, not 0.
            for (int i = 0; i < _Elements.Count; i++)
                _Elements[i].Sequence = i + 1;
            _Updated = true;
            ClearBlocks();
        }
        /// <summary>
        /// Updates element sequence with a random ordering.
        /// </summary>
        public void RandomSequence()
        {
            // Nothing to do for fewer than 2 elements
            if (_Elements.Count < 2)
                return;
            Random rand = new Random();
            // The loop does 2n - 3 random swaps, so 2 elements get 1 swap and 10 elements get 17.
            // Swapping values keeps the sequences a permutation of the old ones.
            for (int count = 0; count < ((_Elements.Count * 2) - 3); count++)
            {
                int ind = rand.Next(_Elements.Count);
                int ind2 = 0;
                // Find a pair that does not equal ind
                do
                {
                    ind2 = rand.Next(_Elements.Count);
                } while (ind == ind2);
                // Swap
                int temp = _Elements[ind].Sequence;
                _Elements[ind].Sequence = _Elements[ind2].Sequence;
                _Elements[ind2].Sequence = temp;
            }
            _Updated = true;
            ClearBlocks();
        }
        // Add the current element ordering to the sequence list.
        // Return the sequence index.
        /// <summary>
        /// Adds the current element ordering to the sequence list.
        /// </summary>
        /// <param name="name">name of this sequence</param>
        /// <returns>index of the new sequence</returns>
        public int SaveNewSequence(string name)
        {
            Sequence seq = new Sequence(name, _Elements.Count);
            for (int i = 0; i < _Elements.Count; i++)
                seq.Order[i] = _Elements[i].Sequence;
            Sequences.Add(seq);
            _Updated = true;
            return Sequences.Count - 1;
        }
        /// <summary>
        /// Replaces the current elements order with the sequence at an index.
        /// </summary>
        /// <param name="id">sequence index to save</param>
        public void SaveSequence(int id)
        {
            // The length is adjusted first because the element count may have changed since this
            // sequence was saved.
            Sequences[id] = Sequences[id].AdjustLength(_Elements.Count);
            for (int i = 0; i < _Elements.Count; i++)
                Sequences[id].Order[i] = _Elements[i].Sequence;
            _Updated = true;
        }
        /// <summary>
        /// Removes the sequence with the given index.
        /// </summary>
        /// <param name="id">sequence index</param>
        public void DeleteSequence(int id)
        {
            Sequences.RemoveAt(id);
            _Updated = true;
        }
        /// <summary>
        /// Restores the sequence defined in the sequences list at the give index.
        /// </summary>
        /// <param name="id">index of sequence to restore</param>
        public void RestoreSequence(int id)
        {
            for (int i = 0; i < Sequences[id].Order.Length && i < _Elements.Count; i++)
                _Elements[i].Sequence = Sequences[id].Order[i];
            // Elements beyond the saved order's length take their list position + 1 as their
            // sequence.
            for (int i = Sequences[id].Order.Length; i < _Elements.Count; i++)
                _Elements[i].Sequence = i + 1;
            _Updated = true;
            ClearBlocks();
        }
        /// <summary>
        /// Adds an <see cref="IAttribute"/> to the list.
        /// </summary>
        /// <param name="attr"><see cref="IAttribute"/> to add to list</param>
        /// <returns>The index of the added attribute.</returns>
        public int AddAttribute(IAttribute attr)
        {
            _Attributes.Add(attr);
            attr.Index = (_Attributes.Count - 1);
            attr.ID = Lettercode(_Attributes.Count);
            _Updated = true;
            return attr.Index;
        }
        /// <summary>
        /// Removes an attribute.  All <see cref="IAttributeDependency"/>s are updated.
        /// </summary>
        /// <param name="index">index of the attribute to remove</param>
        public void RemoveAttributeAt(int index)
        {
            // Remove dependencies
            IAttribute el = _Attributes[index];
            List<IAttributeDependency> rmat = new List<IAttributeDependency>();
            foreach (IAttributeDependency d in el.AttributeDependencies)
                rmat.Add(d);
            foreach (IAttributeDependency d in rmat)
                d.Remove();
            _Attributes.RemoveAt(index);
            _Updated = true;
        }
        /// <summary>
        /// Creates a list of IElements corresponding to the IAttribtues
        /// These elments are used for domain analysis
        /// </summary>
        public List<IElement> AttributeElements()
        {
            List<IElement> el = new List<IElement>();
            foreach (IAttribute attr in Attributes)
                el.Add(attr);
            return el;
        }
        // Block is set to zero as a flag for not being part of a block
        // Cost is zeroed
        /// <summary>
        /// Clears all settings used for the various matrix calculations.
        /// </summary>
        public void ClearBlocks()
        {
            foreach (IElement el in _Elements)
            {
                // A block value of 0 marks an element that is not part of any block.
                el.Block = 0;
                foreach (IDependency dep in el.Dependencies)
                    dep.Score = 0.0D;
            }
        }
        /// <summary>
        /// Gets a list of all dependencies in the DSM matrix.
        /// </summary>
        /// <param name="excludeIntegration">leave out integration dependencies</param>
        /// <returns>a list of all <see cref="IDependency"/>s</returns>
        public IList<IDependency> GetAllDependencies(bool excludeIntegration)
        {
            List<IDependency> dmat = new List<IDependency>();
            foreach (IElement el in _Elements)
            {
                // When excluding, a dependency is kept only if neither the element nor the
                // dependency's Source is an integration element. When not excluding, every
                // dependency is kept.
                if (!el.Integration || !excludeIntegration)
                {
                    foreach (IDependency dep in el.Dependencies)
                    {
                        if(!dep.Source.Integration || !excludeIntegration)
                            dmat.Add(dep);
                    }
                }
            }
            return dmat;
        }
        /// <summary>
        /// Gets a list of all attribute dependencies in the DSM matrix.
        /// </summary>
        /// <param name="excludeIntegration">leave out integration dependencies</param>
        /// <returns>a list of all <see cref="IAttributeDependency"/>s</returns>
        public IList<IDependency> GetAttributeDependencies(bool excludeIntegration)
        {
            List<IDependency> dmat = new List<IDependency>();
            foreach (IElement el in _Attributes)
            {
                if (!el.Integration || !excludeIntegration)
                {
                    foreach (IDependency dep in el.Dependencies)
                    {
                        if (!dep.Source.Integration || !excludeIntegration)
                            dmat.Add(dep);
                    }
                }
            }
            return dmat;
        }
        /// <summary>
        /// Reads a CSV file and populates the project with elements and dependencies.
        /// </summary>
        /// <param name="filename">path to the CSV file</param>
        /// <returns>0 if successful or an error code</returns>
        public int ReadFile(string filename)
        {
            // Clear title
            _Title = "";
            // Delete elements from elements, attribute and sequence lists
            _Elements.Clear();
            _Attributes.Clear();
            _Sequences.Clear();
            using (CSVReader csvr = new CSVReader(filename, Encoding.UTF8))
            {
                // Check SDSM type
                if (csvr.EOF)
                    return -1;
                string[] line = csvr.GetCSVLine();
                if (line.Length < 2 || line[0] != "SDSM")
                {
                    // MatrixDSM import. The header cell is tab separated, so the delimiter is
                    // switched to tab for every later line.
                    if (line[0].StartsWith("MatrixDSM\t"))
                    {
                        _Title = Path.GetFileName(filename);
                        string[] head = line[0].Split('\t');
                        csvr.Delimiter = '\t';
                        // This line both sets the element count and is used as matrix row 0. Its
                        // first two cells are not matrix cells, so row eln column cln is read from
                        // cell cln + 2.
                        line = csvr.GetCSVLine();
                        int count = line.Length - 2;
                        for (int i = 0; i < count; i++)
                        {
                            BaseElement be = new BaseElement();
                            be.Name = "Element " + (i + 1).ToString();
                            be.Weight = 1; // Default weight as specified by paper on MatrixDSM format
                            AddElement(be);
                        }
                        int eln = 0; // Element
                        while ((line.Length > 0) && (eln < count))
                        {
                            for (int cln = 0; cln < count; cln++) // Dependency Count
                            {
                                if (eln == cln)
                                    continue;
                                if (cln + 2 > line.Length - 1) // No dependency line
                                    break;
                                double dep;
                                if (double.TryParse(line[cln + 2], out dep))
                                {
                                    if (dep > 0)
                                        _Elements[eln].AddDependency(_Elements[cln], Convert.ToInt32(dep));
                                }
                            }
                            eln++;
                            line = csvr.GetCSVLine();
                        }
                        OrignialSequence(); // Calls clear blocks
                        return 0;
                    }
                    else if (line.Length > 2)
                    {
                        //CSV upload..carry on...assume all cells are DI
                        _Title = Path.GetFileName(filename);
                        
                        int count = line.Length;
                        for (int i = 0; i < count; i++)
                        {
                            BaseElement be = new BaseElement();
                            be.Name = "Element " + (i + 1).ToString();
                            be.Weight = 1; // Default weight as specified by paper on MatrixDSM format
                            AddElement(be);
                        }
                        int eln = 0; // Element
                        while ((line.Length > 0) && (eln < count))
                        {
                            for (int cln = 0; cln < count; cln++)
                            {
                                if (eln == cln)
                                    continue;
                                if (cln > line.Length - 1) // No dependency line
                                    break;
                                double dep;
                                if (double.TryParse(line[cln], out dep))
                                {
                                    if (dep > 0)
                                        _Elements[eln].AddDependency(_Elements[cln], Convert.ToInt32(dep));
                                }
                            }
                            eln++;
                            line = csvr.GetCSVLine();
                        }
                        OrignialSequence(); // Calls clear blocks
                        return 0;
                    }else
                        return -2; // Invalid file type
                }
                if (csvr.EOF)
                    return 0;
                // The header is "SDSM", then the format number, then an optional multidomain flag
                // where only "1" sets it.
                string format = line[1];
                if (line.Length > 2)
                    MultiDomain = (line[2] == "1");
                line = csvr.GetCSVLine();
                if(line.Length != 0)
                    _Title = line[0];
                if (csvr.EOF)
                    return 0;
                // Read element count
                line = csvr.GetCSVLine();
                int num = 0;
                if ((line.Length == 0) || (!int.TryParse(line[0].Trim(), out num)))
                    return -3; // Could not read element count
                // Read in the element description
                for (int i = 0; i < num; i++)
                {
                    if (csvr.EOF)
                        return -4; // End was reached when it shouldn't
                    line = csvr.GetCSVLine();
                    if (line.Length < 1)
                        return -5; // Could not read element info
                    BaseElement el = new BaseElement();
                    el.Name = line[0];
                    AddElement(el);
                    if (line.Length > 1)
                    {
                        try
                        {
                            // XmlConvert reads the weight independently of the current culture. A
                            // weight that cannot be parsed leaves the element's default weight.
                            el.Weight = XmlConvert.ToSingle(line[1]);
                        }
                        catch { }// Ignore
                    }
                    // Formats 2 and 3 store input and output columns. Older formats store only
                    // output, in column 2.
                    if ((format == "2") || (format == "3"))
                    {
                        if (line.Length > 2)
                            el.Input = line[2];
                        if (line.Length > 3)
                            el.Output = line[3];
                    }
                    else
                    {
                        // Read in output string
                        el.Input = "";
                        if (line.Length > 2)
                            el.Output = line[2];
                    }
                }
                // Dependency list
                if (csvr.EOF)
                    return 0;
                line = csvr.GetCSVLine();
                num = 0;
                if ((line.Length == 0) || (!int.TryParse(line[0].Trim(), out num)))
                    return -3; // Count not read dependency count
                for (int i = 0; i < num; i++)
                {
                    if (csvr.EOF)
                        return -4; // End was reached when it shouldn't
                    line = csvr.GetCSVLine();
                    if (line.Length < 1)
                        return -5; // could not read dependency info
                    int indf = 0;
                    int indt = 0;
                    // Missing trailing columns default to weight 1 and not torn. A torn value of 1
                    // means not torn, matching what WriteFile writes.
                    int wt = 1;
                    int tn = 1;
                    if ((line.Length != 0) && (!int.TryParse(line[0], out indf)))
                        return -3; // Invalid num
                    if ((line.Length > 1) && (!int.TryParse(line[1], out indt)))
                        return -3;
                    if ((line.Length > 2) && (!int.TryParse(line[2], out wt)))
                        return -3;
                    if ((line.Length > 3) && (!int.TryParse(line[3], out tn)))
                        return -3;
                    // The indices are 0-based list positions, and any index outside the element
                    // list ends the read with -6.
                    if ((indf < 0) || (indt < 0) || (indf >= _Elements.Count) || (indt >= _Elements.Count))
                        return -6; // Got an index to an element that doesn't exist
                    IDependency dep = _Elements[indf].AddDependency(_Elements[indt], wt);
                    dep.Torn = (tn != 1);
                }
                if (csvr.EOF)
                {
                    OrignialSequence();
                    return 0;
                }
                if (format == "3")
                {
                    // Read in attributes
                    line = csvr.GetCSVLine();
                    num = 0;
                    if ((line.Length == 0) || (!int.TryParse(line[0].Trim(), out num)))
                        return -3; // Count not read attribute count
                    for (int i = 0; i < num; i++)
                    {
                        line = csvr.GetCSVLine();
                        if (line.Length != 0)
                        {
                            ElementAttribute el = new ElementAttribute();
                            el.Name = line[0];
                            if (line.Length > 1)
                            {
                                try
                                {
                                    el.Weight = XmlConvert.ToSingle(line[1]);
                                }
                                catch { }// Ignore
                            }
                            // Attributes are added straight to the list rather than through
                            // AddAttribute, so their Index and ID are set later by SetIndices.
                            _Attributes.Add(el);
                            line = csvr.GetCSVLine();
                            int num2 = 0;
                            // This line holds the element count in its first cell and the element
                            // indices in the cells after it. Cells that are missing or unparsable
                            // are skipped.
                            if (line.Length != 0)
                                int.TryParse(line[0].Trim(), out num2);
                            for (int j = 1; j <= num2; j++)
                            {
                                if (j < line.Length)
                                {
                                    int ind = -1;
                                    if (int.TryParse(line[j].Trim(), out ind))
                                    {
                                        _Elements[ind].AddAttribute(el);
                                    }
                                }
                            }
                        }// else do nothing -- nothing to parse
                    }
                }
                // New process for setting sequence -- not supported by older excel solutions
                while (!csvr.EOF)
                {
                    line = csvr.GetCSVLine();
                    if (line.Length == 0)
                        return -8;
                    ISequence sq = new Sequence(line[0], _Elements.Count);
                    for (int e = 0; e < Elements.Count; e++)
                    {
                        if (csvr.EOF)
                            return -8; // Not enough numbers specified in data
                        line = csvr.GetCSVLine();
                        int indx = 0;
                        if ((line.Length == 0) || (!int.TryParse(line[0].Trim(), out indx)))
                            return -7;
                        sq.Order[e] = indx;
                    }
                    _Sequences.Add(sq);
                }
                if (_Sequences.Count == 0)
                    OrignialSequence(); // Use original order -- calls Clear Blocks
                else
                    RestoreSequence(0); // Set to element order in the first sequence. -- calls Clear Blocks
                // No updates required after this point
                _Updated = false;
                ClearBlocks();
                // Determine index added
                SetIndices();
                // Attribute-to-attribute links are not stored in the file; they are derived again
                // from the loaded element dependencies.
                UpdateDomain(); // Will auto-update if necessary
            }//using csvr
            return 0;
        }// Open File
        /// <summary>
        /// Exports the elements, sorted by rank, to a CSV file.
        /// </summary>
        /// <param name="filename">path to CSV files</param>
        public void Export(string filename)
        {
            using (CSVWriter csvw = new CSVWriter(filename, true, Encoding.UTF8))
            {
                List<IElement> rank = new List<IElement>();
                foreach (IElement e in _Elements)
                    rank.Add(e);
                // The order comes from the elements' own comparison. Each row holds sequence,
                // 1-based index, name, weight, input, output and precedents.
                rank.Sort();
                for(int i=0;i<Count;i++)
                {
                    // Output export
                    csvw.WriteItem(rank[i].Sequence);
                    csvw.WriteItem(rank[i].Index + 1);
                    csvw.WriteItem(rank[i].Name);
                    csvw.WriteItem(rank[i].Weight);
                    csvw.WriteItem(rank[i].Input);
                    csvw.WriteItem(rank[i].Output);
                    csvw.WriteItem(rank[i].CSVPrecedents(false));
                    csvw.NewLine();
                }
            }
        }
        // Write a file in the SDSM format -- overwrite if it exists
        /// <summary>
        /// Writes a givne DSM to a CSV file.
        /// </summary>
        /// <param name="filename">path to CSV files</param>
        public void WriteFile(string filename)
        {
            _Updated = false; // save is called from file save
            using (CSVWriter csvw = new CSVWriter(filename, true, Encoding.UTF8))
            {
                csvw.WriteItem("SDSM");
                // Always written as format 3, so the input column is always present and attributes
                // follow the dependencies.
                csvw.WriteItem("3"); // Version
                if (MultiDomain)
                    csvw.WriteItem("1");
                else
                    csvw.WriteItem("0");
                csvw.NewLine();
                csvw.WriteItem(_Title);
                csvw.NewLine();
                // Write element info
                csvw.WriteItem(_Elements.Count); // number of elements in the system
                csvw.NewLine();
                // Likewise iterate
                int depcount = 0;
                foreach (IElement el in _Elements)
                {
                    csvw.WriteItem(el.Name); // Element name
                    csvw.WriteItem(XmlConvert.ToString(el.Weight));
                    csvw.WriteItem(el.Input);
                    csvw.WriteItem(el.Output);
                    csvw.NewLine();
                    foreach (IDependency dep in el.Dependencies)
                    {
                        depcount++;
                    }
                }
                // Write out dependency info
                csvw.WriteItem(depcount);
                csvw.NewLine();
                foreach (IElement el in _Elements)
                {
                    foreach (IDependency dep in el.Dependencies)
                    {
                        // Index from _elementsRay (0...)
                        csvw.WriteItem(el.Index);
                        csvw.WriteItem(dep.Element.Index);
                        csvw.WriteItem(dep.Weight);
                        if (dep.Torn)
                            csvw.WriteItem("0");
                        else
                            csvw.WriteItem("1");
                        csvw.NewLine();
                    }
                }
                // Attribute info
                csvw.WriteItem(_Attributes.Count);
                csvw.NewLine();
                foreach (IAttribute attr in _Attributes)
                {
                    csvw.WriteItem(attr.Name);
                    csvw.WriteItem(XmlConvert.ToString(attr.Weight));
                    csvw.NewLine();
                    // The count comes first on the line, followed by the source element indices,
                    // which is the layout ReadFile expects.
                    csvw.WriteItem(attr.NumAttributes());
                    foreach (IAttributeDependency eleattr in attr.AttributeDependencies)
                        csvw.WriteItem(eleattr.Source.Index);
                    csvw.NewLine();
                }
                // New process for sequences
                foreach (ISequence seq in _Sequences)
                {
                    csvw.WriteItem(seq.Name);
                    csvw.NewLine();
                    // ReadFile reads one value per element, so one value is written per element;
                    // elements beyond the saved order's length take their list position + 1.
                    for (int i = 0; i < _Elements.Count; i++)
                    {
                        csvw.WriteItem(i < seq.Order.Length ? seq.Order[i] : i + 1);
                        csvw.NewLine();
                    }
                }
            }
        }// Save File
        // Removes dependencies in the attribute matrix
        // Does NOT remove the attributes
        /// <summary>
        /// Removes attribute dependencies from the DSM.  <see cref="IAttribute"/>s are unchanged.
        /// </summary>
        public void ClearAttributes()
        {
            // Remove current attribute relationships
            List<AttributeDependency> dels = new List<AttributeDependency>();
            foreach (ElementAttribute attr in _Attributes)
            {
                foreach (AttributeDependency dep in attr.AttributeDependencies)
                    dels.Add(dep);
            }
            // Removing attribute dependencies changes the attribute links, so UpdateDomain
            // rebuilds them afterwards.
            foreach (AttributeDependency dep in dels)
                dep.Remove();
            UpdateDomain();
        }
        /// <summary>
        /// Reexamines DSM for attributes.
        /// </summary>
        public void UpdateDomain()
        {
            // Clear all Domains
            List<IDependency> domains = new List<IDependency>();
            // Existing attribute-to-attribute dependencies are removed first, so repeated calls
            // rebuild the links instead of adding duplicates. They are copied to a list before
            // removal so the collections being enumerated are not changed during the loop.
            foreach (ElementAttribute attr in _Attributes)
            {
                foreach (IDependency dep in attr.Dependencies)
                    domains.Add(dep);
            }
            foreach (IDependency dep in domains)
                dep.Remove();
            // Create matrix
            // ComatrixDim = ET*SET*E
            Matrix EA = new Matrix(Count, _Attributes.Count);
            for (int i = 0; i < Count; i++)
            {
                for (int j = 0; j < _Attributes.Count; j++)
                {
                    if (_Elements[i].GetAttributeDependency(_Attributes[j]) != null)
                        EA.c[i, j] = 1;
                }
            }
            Matrix DSM = new Matrix(Count, Count);
            for (int i = 0; i < Count; i++)
            {
                for (int j = 0; j < Count; j++)
                {
                    if (_Elements[i].GetDependency(_Elements[j]) != null)
                        DSM.c[i, j] = 1;
                }
            }
            Matrix EAT = Matrix.Transpose(EA);
            // comat is attributes × attributes. Entry (i, j) counts the pairs where an element
            // holding attribute i depends on an element holding attribute j. For example, if
            // element 0 has attribute A, element 1 has attribute B, and 0 depends on 1, then
            // comat[A, B] = 1.
            Matrix comat = Matrix.Multiply(Matrix.Multiply(EAT, DSM), EA);
            for (int i = 0; i < Attributes.Count; i++)
            {
                // Attribute sequences are reset to list order, starting at 1, on every call.
                Attributes[i].Sequence = i + 1;
                for (int j = 0; j < Attributes.Count; j++)
                {
                    if (i == j)
                        continue;
                    // Any nonzero count gives a single link of weight 1, whatever the number of
                    // element pairs behind it. The diagonal is skipped, so an attribute never
                    // links to itself.
                    if (comat.c[i, j] != 0)
                        Attributes[i].AddDependency(Attributes[j], 1);
                }
            }
        }
    }// DSMProject
}// namespace DSMReferenceApp
