using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads CSV text into rows of cells. A quoted cell may hold commas, line breaks and doubled
/// quotes (""). Rows end at \n or \r\n; a last empty line is not a row.
/// </summary>
public class ZHCSVLoader
{
    private List<List<string>> rows = new List<List<string>>();

    public void ReadMultiLine(string csv)
    {
        rows.Clear();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        int i = 0;
        while (i < csv.Length)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c == '"')
                {
                    if (i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n')
                    i++;
                row.Add(cell.ToString());
                cell.Length = 0;
                rows.Add(row);
                row = new List<string>();
            }
            else
            {
                cell.Append(c);
            }
            i++;
        }
        if (cell.Length > 0 || row.Count > 0)
        {
            row.Add(cell.ToString());
            rows.Add(row);
        }
    }

    /// <summary>
    /// The column of the first cell in the row that equals value, or -1.
    /// </summary>
    public int GetFirstIndexAtRow(string value, int row)
    {
        return rows[row].IndexOf(value);
    }

    /// <summary>
    /// The number of rows.
    /// </summary>
    public int GetRow()
    {
        return rows.Count;
    }

    public string GetValueAt(int col, int row)
    {
        return rows[row][col];
    }
}
