/*
 * Parses comma-separated text from a file, stream or string into rows of string fields, one row
 * per ReadRow call. Quoted fields may hold commas, doubled quotes and line breaks; the open-quote
 * flag stays on the instance across input lines, so a field can span several lines.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Text;

public class CsvReader : IDisposable {
  private StreamReader stream;
  private bool isQuotedField;

  public CsvReader ( string path ) : this (path, Encoding.Default) { }
  public CsvReader ( string path, Encoding encoding ) {
    this.stream = new StreamReader (path, encoding);
  }

  public CsvReader ( Stream stream ) {
    this.stream = new StreamReader (stream);
  }

  public CsvReader ( StringBuilder data ) {
    // The text is encoded as UTF-16 and read back with the same encoding, so the StringBuilder's
    // characters arrive unchanged.
    var bytes = System.Text.Encoding.Unicode.GetBytes (data.ToString ());
    var stream = new System.IO.MemoryStream (bytes);
    this.stream = new StreamReader (stream, System.Text.Encoding.Unicode);
  }

  public List<List<string>> ReadToEnd () {
    List<List<string>> di_line = new List<List<string>> ();
    List<string> li_item = new List<string> ();
    while ((li_item = ReadRow ()) != null) {
      di_line.Add (li_item);
    }
    return di_line;
  }

  public List<string> ReadRow () {
    StreamReader rdr = this.stream;
    string line = string.Empty;
    List<string> items = new List<string> ();
    StringBuilder item = new StringBuilder ();

    while ((line = rdr.ReadLine ()) != null) {
      for (int i = 0; i < line.Length; i++) {
        char c = line [i];

        if (c == ',' && !this.isQuotedField) {
          items.Add (item.ToString ());
          item = new StringBuilder ();
        } else if (c == '\"') {
          // A quote opens a field only as its first character; a quote at line end or before a
          // comma closes it, and a doubled quote adds one literal quote.
          if (!this.isQuotedField && item.Length == 0) {
            this.isQuotedField = true;
          } else if (this.isQuotedField && (i + 1 >= line.Length)) {
            this.isQuotedField = false;
          } else if (i + 1 < line.Length) {
            char next = line [i + 1];
            if (next == '\"') {
              item.Append ('\"');
              i++;
            } else if (next == ',' && this.isQuotedField) {
              this.isQuotedField = false;
              i++;
              items.Add (item.ToString ());
              item = new StringBuilder ();
            }
          }
        } else {
          item.Append (c);
        }
      }
      // Still inside quotes at line end means the field goes on to the next line, so a newline is
      // kept in it; e.g. "a, newline, b" yields one field a, newline, b.
      if (this.isQuotedField) {
        item.Append (Environment.NewLine);
      } else {
        items.Add (item.ToString ());
        return items;
      }
    }
    // Reached only at end of input; ReadToEnd stops on this null.
    return null;
  }

  public void Close () {
    if (this.stream == null) return;
    this.stream.Close ();
  }

  public void Dispose () {
    if (this.stream == null) return;
    this.stream.Close ();
    this.stream.Dispose ();
    this.stream = null;
  }
}
