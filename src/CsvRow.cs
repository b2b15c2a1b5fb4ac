using System.Collections.Generic;
using System.Text;

/// <summary>
/// The fields of one line, split at commas. A field in double quotes keeps its commas, and a
/// doubled quote inside it stands for one quote.
/// </summary>
public class CsvRow
{
    List<string> fieldList;
    public CsvRow(string line)
    {
        fieldList = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"')
                    field.Append(line[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                fieldList.Add(field.ToString());
                field.Clear();
            }
            else
                field.Append(c);
        }
        fieldList.Add(field.ToString());
    }
    public int Count { get { return fieldList.Count; } }
    public string this[int index] { get { return fieldList[index]; } }
}
