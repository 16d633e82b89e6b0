/*
 * Writes a DataSet to an .xlsx file with EPPlus, one worksheet per DataTable, named after the
 * table. Each table is loaded with its header at B2. Columns then get number formats by data type
 * and are auto-fitted. The header row gets thin borders and bold, centred text. Data rows whose
 * IsError value is true get a light yellow fill. The whole package is built in memory and written
 * in one step at the end, replacing any existing file. Any failure is logged through
 * ExceptionHandler and rethrown.
 */
using System;
using System.Linq;
using System.Data;
using OfficeOpenXml.Style;
using System.IO;
using OfficeOpenXml;
namespace TransferApplication.Helpers
{
    public class ExcelHelper
    {      
        public static void GenerateExcel2007(string filePath, DataSet p_dsSrc)
        {
            try
            {
                using (ExcelPackage m_xlsFile = new ExcelPackage())
                {
                    foreach (DataTable dtSrc in p_dsSrc.Tables)
                    {
                        var worksheet = m_xlsFile.Workbook.Worksheets.Add(dtSrc.TableName);

                        // The table's top-left cell is row 2, column 2 (B2), leaving an empty
                        // first row and column.
                        var rowStart = 2;
                        var colStart = 2;
                        // topadj equals rowStart, so ranges built from these bounds cover only the
                        // header row. leftadj is the last table column; with 4 columns it is 2 + 4
                        // - 1 = 5 (column E).
                        var topadj = rowStart;
                        var leftadj = colStart + dtSrc.Columns.Count - 1;
                        worksheet.Cells[rowStart, colStart].LoadFromDataTable(dtSrc, true);
                        // i is incremented before use, so the first DataColumn maps to sheet
                        // column 2 (B), in step with colStart.
                        int i = 1;
                        foreach (DataColumn dc in dtSrc.Columns)
                        {
                            i = i + 1;
                            // Decimals show two places; DateTime columns use the date format held
                            // by the global member instance.
                            if (dc.DataType == typeof(decimal))
                                worksheet.Column(i).Style.Numberformat.Format = "#0.00";
                            else if (dc.DataType == typeof(DateTime))
                                worksheet.Column(i).Style.Numberformat.Format = Globals.ElmeraMemberInstance.DateFormat;
                        }
                        worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();

                        // b and b2 are handles to the header range's top and bottom borders;
                        // assigning through them below styles that range.
                        ExcelBorderItem b = worksheet.Cells[rowStart, colStart, topadj, leftadj].Style.Border.Top;
                        ExcelBorderItem b2 = worksheet.Cells[rowStart, colStart, topadj, leftadj].Style.Border.Bottom;
                        worksheet.Cells[rowStart, colStart, topadj, leftadj].Style.Border.Left.Style =
                            worksheet.Cells[rowStart, colStart, topadj, leftadj].Style.Border.Right.Style =
                                ExcelBorderStyle.Thin;
                        b2.Style = b.Style = ExcelBorderStyle.Thin;

                        worksheet.Cells.Style.Font.SetFromFont(new System.Drawing.Font("Calibri", 10));

                        //First Row
                        using (var cellFormatting = worksheet.Cells[rowStart, colStart, rowStart, leftadj])
                        {
                            cellFormatting.Style.Font.Bold = true;
                            cellFormatting.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            cellFormatting.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }

                        // Table row r is sheet row r + 3, because the header sits on row 2; for
                        // example r = 0 is sheet row 3.
                        for (int r = 0; r < dtSrc.Rows.Count; r++)
                        {
                            // Every table must have an IsError column, or this lookup throws and
                            // the whole export fails. Comparing the lower-cased text to "true"
                            // matches a boolean true as well as the string "True".
                            if (dtSrc.Rows[r]["IsError"].ToString().ToLower() == "true")
                            {
                                // c runs from colStart to Columns.Count + colStart - 2. With 5
                                // columns that is B through E, so the last table column is not
                                // filled.
                                for (int c = colStart; c < dtSrc.Columns.Count + colStart - 1; c++)
                                {
                                    //row starting from 2
                                    worksheet.Cells[r + 3, c].Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    worksheet.Cells[r + 3, c].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightYellow);
                                }
                            }
                        }
                    }
                    // The file on disk is touched only after every table has been built, so a
                    // failure above leaves an existing file as it was.
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                    File.WriteAllBytes(filePath, m_xlsFile.GetAsByteArray());
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                throw ex;
            }
        }
    }
}
