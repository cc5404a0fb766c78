/*
 * Builds an HTML page whose form holds the given XML and submits itself to a fixed remote URL as
 * soon as it loads, then writes that page to a temporary file and opens it in Chrome, Firefox or
 * both. The constructor does everything: it fills strPostString first, and PostContent then reads
 * it.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Diagnostics;

namespace BrilaRa.Functions.Export
{
    class Post
    {


        /// <summary>
        /// Stays null until generatePostString runs, so PostContent would throw if called before
        /// it.
        /// </summary>
        public StringBuilder strPostString;
        public Post(string xmlcontent,bool chrome, bool firefox)
        {
            generatePostString(xmlcontent);
            PostContent(chrome, firefox);     
        }

        public void generatePostString(string content)
        {
            strPostString = new StringBuilder();
            strPostString.Append("<!DOCTYPE html PUBLIC \" -//W3C//DTD XHTML 1.0 Strict//EN\"" + "\"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\"" + " >" + "< " + "html" + ">" + "<head>");
            strPostString.Append("<" + "script" + " language=" + "\"" + "Javascript" + "\"" + ">");
            strPostString.Append("\n" + "function" + " submitForm() {");
            strPostString.Append("\n" + "var" + " theForm = document." + "getElementById" + "(\"" + "form1" + "\"" + ");");
            strPostString.Append("\n" + "theForm.submit();}" + "\n" + "<" + "/script>");
            strPostString.Append("\n" + "</head>" + "<" + "body" + " onload=\"" + "submitForm()" + "\">");
            // The onload handler above finds this form by the id "form1", so the two must match.
            strPostString.Append("<" + "form" + " id=\"" + "form1" + "\" " + "name=\"" + "form1" + "\" " + "method=\"" + "post" + "\" " + "action=\"" + "https://visualizer.example/viz/php/inputfile.php" + "\" >");
            // Encoding keeps markup in the XML from ending the textarea early: "</textarea>"
            // becomes "&lt;/textarea&gt;", and the browser decodes it back before posting.
            strPostString.Append("<" + "textarea" + " " + "name=\"" + "content" + "\" " + "cols=" + "\"" + "80" + "\"" + " rows=\"" + "50" + "\"" + ">" + WebUtility.HtmlEncode(content) + "</" + "textarea" + ">");
            strPostString.Append("<" + "input" + " " + "name=" + "\"forward\" " + "type=\"checkbox\" value=\"yes\" checked>");
            strPostString.Append("<" + "input" + " " + "name=" + "\"name\" " + "type=\"hidden\"" + " " + "value=\"visualization\">");
            strPostString.Append("<" + "input" + " " + "name=\"transformation\" " + "type=\"hidden\" " + "value=\"\">");
            strPostString.Append("<" + "input" + " " + "name=" + "\"lang\" " + "type=\"hidden\"" + " " + "value=" + "\"" + "de" + "\"" + ">");
            strPostString.Append("</" + "form" + ">");
            strPostString.Append("<" + "/body" + "></" + "html" + ">");
            
        }
        public void PostContent(bool usechrome, bool usefirefox)
        {        
            // GetTempPath ends with a separator, so appending the file name works. FileMode.Create
            // overwrites any earlier file of the same name.
            using (FileStream fs = new FileStream(Path.GetTempPath() + "test.htm", System.IO.FileMode.Create))
            {
                using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                {
                    w.WriteLine(strPostString.ToString());
                }
            }
            // When both flags are false, the file is written but no browser is started; when both
            // are true, both browsers open it.
            if(usechrome)
                Process.Start(@"C:\Program Files (x86)\Google\Chrome\Application\chrome.exe", Path.GetTempPath() + @"test.htm");
            if(usefirefox)
            Process.Start(@"firefox.exe", Path.GetTempPath() + @"test.htm");
           
        }
    }
}
