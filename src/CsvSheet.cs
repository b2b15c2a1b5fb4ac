/*
 * Splits the text into lines, wraps each line in a CsvRow in order, and exposes the rows through
 * Count, an indexer and enumeration.
 */
using System.Collections.Generic;
using System.IO;

public class CsvSheet : IEnumerable<CsvRow>
{
    List<CsvRow> csvRowList;
    public CsvSheet(string textData)
    {
        using (StringReader sr = new StringReader(textData))
        {
            csvRowList = new List<CsvRow>();
            string line = sr.ReadLine();
            // ReadLine returns null only at the end of the text, so an empty string gives zero
            // rows and a trailing newline adds no empty row.
            while (line != null)
            {
                csvRowList.Add(new CsvRow(line));
                line = sr.ReadLine();
            }
        }
    }
    public int Count { get { return csvRowList.Count; } }
    public CsvRow this[int index] { get { return csvRowList[index]; } }
    public IEnumerator<CsvRow> GetEnumerator()
    {
        foreach (CsvRow row in csvRowList)
        {
            yield return row;
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
