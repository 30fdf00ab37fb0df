/*
 * Writes a CSV file line by line. The constructor creates or overwrites the file as UTF-8 and
 * writes a header from the column names, each WriteRow appends one line, and Dispose flushes and
 * closes the file. Every line is joined by SupportStrings.JoinForCsv through one shared
 * StringBuilder.
 */
using System;
using System.IO;
using System.Text;

namespace Support
{
  internal class CsvFileWriter: IDisposable
  {
    /// <summary>
    ///   Streamwriter for CsvFileWriter object.
    /// </summary>
    private readonly StreamWriter streamWriter;

    /// <summary>
    ///   StringBuilder for CsvFileWriter object.
    /// </summary>
    private readonly StringBuilder stringBuilder;

    private bool disposed;

    #region Public methods

    public CsvFileWriter(string fileName, string[] columns)
    {
      // A null name leaves both fields null, so WriteRow and Dispose skip all stream work.
      if (fileName == null)
        return;

      this.streamWriter = new StreamWriter(fileName, false, Encoding.UTF8);
      this.stringBuilder = new StringBuilder();
      this.streamWriter.WriteLine(SupportStrings.JoinForCsv(this.stringBuilder, columns));
    }


    public void WriteRow(params string[] values)
    {
      if (this.streamWriter == null)
        return;

      this.streamWriter.WriteLine(SupportStrings.JoinForCsv(this.stringBuilder, values));
    }


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion



    #region Protected methods

    protected virtual void Dispose(bool disposing)
    {
      // Repeated Dispose calls return here, so the stream is closed only once.
      if (disposed)
        return;

      if (disposing)
      {
        if (this.streamWriter != null)
        {
          this.streamWriter.Flush();
          this.streamWriter.Close();
          this.streamWriter.Dispose();
        }
      }

      disposed = true;
    }

    #endregion
  }
}
