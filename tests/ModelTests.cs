/*
 * Checks DSMProject reading, writing and editing against sample files kept in a data folder next
 * to the test assembly: an .sdsm model, a broken model, a text matrix and a CSV matrix. ReadFile
 * returns 0 on success and a negative code otherwise, and Open asserts 0 so that a failed read
 * stops the calling test at once. The checks cover an unchanged round trip, matrix cells becoming
 * weighted dependencies, removals leaving no dangling links, attribute links derived from element
 * links, and the precedent walk.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DSMReferenceApp.Tests
{
    public class ModelTests
    {
        internal static string Data(string name)
        {
            // The files must be copied into the output folder's data directory for this path to
            // find them.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        internal static DSMProject Open(string name)
        {
            DSMProject project = new DSMProject();
            Assert.Equal(0, project.ReadFile(Data(name)));
            return project;
        }

        [Fact]
        public void SdsmFileOpensAndSavesUnchanged()
        {
            DSMProject project = Open("model.sdsm");
            // A second read replaces the first one's attributes.
            Assert.Equal(0, project.ReadFile(Data("model.sdsm")));
            Assert.Equal("Brake system", project.Title);
            Assert.Equal(5, project.Count);
            IElement caliper = project[2];
            Assert.Equal("Caliper, front", caliper.Name);
            Assert.Equal("the \"caliper\" drawing", caliper.Output);
            Assert.Equal(1.5f, project[1].Weight);
            Assert.Equal(2, caliper.GetDependency(project[3]).Weight);
            Assert.True(project[4].GetDependency(caliper).Torn);
            Assert.False(project[1].GetDependency(project[0]).Torn);
            // Each link also appears in the target's BackDependencies, with the depending element
            // as Source.
            Assert.Same(caliper, project[3].BackDependencies.Single(d => d.Source == caliper).Source);
            Assert.Equal(new[] { "A", "B" }, project.Attributes.Select(a => a.ID));
            // Attribute A is held by the elements at indices 2 and 3.
            Assert.Equal(new[] { 2, 3 }, project.Attributes[0].AttributeDependencies.Select(a => a.Source.Index));
            Assert.NotNull(project[4].GetAttributeDependency(project.Attributes[1]));
            Assert.Equal(new[] { "Reviewed", "As designed" }, project.Sequences.Select(s => s.Name));
            Assert.Equal(new[] { 2, 1, 3, 4, 5 }, project.Elements.Select(e => e.Sequence));
            // Reading leaves the model unchanged, and writing gives identical text.
            Assert.False(project.Updated);

            string saved = Path.GetTempFileName();
            project.WriteFile(saved);
            Assert.Equal(File.ReadAllText(Data("model.sdsm")), File.ReadAllText(saved));
            File.Delete(saved);
        }

        [Fact]
        public void MatrixDsmFileImportsItsCells()
        {
            DSMProject project = Open("matrix.txt");
            // A plain matrix has no title, so the file name is used; cell values become dependency
            // weights.
            Assert.Equal("matrix.txt", project.Title);
            Assert.Equal(new[] { "Element 1", "Element 2", "Element 3" }, project.Elements.Select(e => e.Name));
            Assert.True(project[0].IsDependentOn(project[1]));
            Assert.Equal(3, project[1].GetDependency(project[2]).Weight);
            Assert.True(project[2].IsDependentOn(project[0]));
            Assert.Equal(3, project.GetAllDependencies(false).Count);
            Assert.Equal(new[] { 1, 2, 3 }, project.Elements.Select(e => e.Sequence));
        }

        [Fact]
        public void CsvMatrixImportsItsCells()
        {
            DSMProject project = Open("matrix.csv");
            Assert.Equal(3, project.Count);
            Assert.True(project[0].IsDependentOn(project[1]));
            Assert.Equal(3, project[1].GetDependency(project[2]).Weight);
            Assert.True(project[2].IsDependentOn(project[0]));
            Assert.Equal(3, project.GetAllDependencies(false).Count);
        }

        [Fact]
        public void BrokenFilesGiveErrorCodes()
        {
            // A dependency naming element 2 of 2
            Assert.Equal(-6, new DSMProject().ReadFile(Data("broken.sdsm")));
            // A two-cell first line is neither SDSM nor a matrix
            string other = Path.GetTempFileName();
            File.WriteAllText(other, "notes,here\r\n");
            Assert.Equal(-2, new DSMProject().ReadFile(other));
            File.Delete(other);
        }

        [Fact]
        public void ExportWritesElementsInSequenceOrderWithPrecedents()
        {
            // Columns traced from the rows: sequence, index plus one, name, weight, two text
            // fields and the precedents. Items holding commas or quotes are quoted, with inner
            // quotes doubled, and an element with no precedents ends in an empty item.
            DSMProject project = Open("model.sdsm");
            string exported = Path.GetTempFileName();
            project.Export(exported);
            string[] rows = File.ReadAllLines(exported);
            File.Delete(exported);
            Assert.Equal(5, rows.Length);
            Assert.Equal("1,2,Concept,1.5,spec,layout,1", rows[0]);
            Assert.Equal("2,1,Requirements,1,customer needs,spec,", rows[1]);
            Assert.Equal("3,3,\"Caliper, front\",2,layout,\"the \"\"caliper\"\" drawing\",\"2,4\"", rows[2]);
        }

        [Fact]
        public void RemovingAnElementOrAttributeLeavesNoLinkToIt()
        {
            DSMProject project = Open("model.sdsm");
            IElement caliper = project[2];
            // Removal renumbers indices to 0 to 3 and closes the sequences up to 1 to 4.
            project.RemoveAt(2);
            Assert.Equal(4, project.Count);
            Assert.Equal(new[] { 0, 1, 2, 3 }, project.Elements.Select(e => e.Index));
            Assert.Equal(new[] { 1, 2, 3, 4 }, project.Elements.Select(e => e.Sequence).OrderBy(s => s));
            Assert.DoesNotContain(project.GetAllDependencies(false), d => d.Source == caliper || d.Element == caliper);
            Assert.DoesNotContain(project.Elements.SelectMany(e => e.BackDependencies), d => d.Source == caliper);
            Assert.Empty(caliper.Attributes);
            Assert.Equal(new[] { "Disc" }, project.Attributes[0].AttributeDependencies.Select(a => a.Source.Name));

            IAttribute mechanical = project.Attributes[0];
            project.RemoveAttributeAt(0);
            // The attribute indices and letters are checked only after SetIndices, which this test
            // calls itself.
            project.SetIndices();
            Assert.Empty(mechanical.AttributeDependencies);
            Assert.DoesNotContain(project.Elements.SelectMany(e => e.Attributes), a => a.Attribute == mechanical);
            Assert.Equal("Validation", project.Attributes[0].Name);
            Assert.Equal(0, project.Attributes[0].Index);
            Assert.Equal("A", project.Attributes[0].ID);
        }

        [Fact]
        public void UpdateDomainLinksAttributesThroughTheirElements()
        {
            DSMProject project = new DSMProject();
            BaseElement first = new BaseElement();
            BaseElement second = new BaseElement();
            project.AddElement(first);
            project.AddElement(second);
            ElementAttribute a = new ElementAttribute();
            ElementAttribute b = new ElementAttribute();
            project.AddAttribute(a);
            project.AddAttribute(b);
            first.AddAttribute(a);
            second.AddAttribute(b);
            // The first element holds a and depends on the second, which holds b, so a comes to
            // depend on b.
            first.AddDependency(second, 1);

            project.UpdateDomain();
            // A second call leaves one link, not two.
            project.UpdateDomain();
            Assert.Single(a.Dependencies);
            Assert.Same(b, a.Dependencies[0].Element);
            Assert.Empty(b.Dependencies);
            Assert.Single(project.GetAttributeDependencies(false));
        }

        [Fact]
        public void ElementLinksAreSingleAndPrecedentsWalkEachElementOnce()
        {
            DSMProject project = Open("model.sdsm");
            IElement test = project[4];
            IDependency link = test.GetDependency(project[2]);
            // Adding a link that already exists returns the existing one and adds no second
            // back-link.
            Assert.Same(link, test.AddDependency(project[2], 5));
            Assert.Single(project[2].BackDependencies, d => d.Source == test);

            // Caliper and Disc depend on each other; the walk lists each element once.
            Assert.Equal("3", test.CSVPrecedents(false));
            // false lists direct precedents; true follows them further and lists each element once
            // despite the Caliper and Disc cycle, then resets every Visited flag.
            Assert.Equal("3,2,4,1", test.CSVPrecedents(true));
            Assert.DoesNotContain(project.Elements, e => e.Visited);

            // Remove drops the link from both ends.
            link.Remove();
            Assert.False(test.HasAnyConnections());
            Assert.DoesNotContain(project[2].BackDependencies, d => d.Source == test);
        }
    }
}
