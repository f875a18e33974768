/*
 * Splits text into non-empty lines, with a trailing carriage return removed, and each line into
 * comma-separated cells; quotes get no special handling.
 */
using System.Collections.Generic;

public class CsvReader
{
    public List<string[]> mRows = new List<string[]>();

    public CsvReader(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            string row = line.TrimEnd('\r');
            if (row.Length > 0)
            {
                mRows.Add(row.Split(','));
            }
        }
    }
}
