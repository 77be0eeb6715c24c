/*
 * Rewrites an HTML fragment into a flat run of p elements with XML-safe entities, so an XSLT
 * mapping can read it. ConverHtmlForXsltMapping runs each private pass in a fixed order, and each
 * pass gets the string the previous one returned. Block and table tags become p, the markup for
 * matched answers is simplified, nested paragraphs are split into siblings, bare text is wrapped,
 * p and img tags are balanced, and named entities become CDATA sections. Every pass works on raw
 * text through Replace, Regex or character scans; none of them builds a parsed DOM.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System;

namespace Calvanex.Reporting
{
  public static class HtmlConverter
  {
    public static string ConverHtmlForXsltMapping(string html)
    {
      // The null check runs before any pass, because every pass calls string methods on its input.
      if (html == null)
      {
        throw new ArgumentNullException("html");
      }
      var convertedHtml = WrapUlWithP(html);
      convertedHtml = ReplaceDivBrH1BlockquoteByP(convertedHtml);
      // Runs after tag renaming, so a separator written as a div or td has already become the p
      // that this pass looks for.
      convertedHtml = RemoveMarkupForMatchedAnswers(convertedHtml);
      convertedHtml = MakeLinearLayoutP(convertedHtml);
      convertedHtml = WrapInPIfMarkupDoesNotBeginWithP(convertedHtml);
      convertedHtml = BalancingPhImg(convertedHtml);
      convertedHtml = MoveUlOnTopLevel(convertedHtml);
      convertedHtml = DecodeHtmlEntitiesForXml(convertedHtml);
      // Removing the border style leaves start tags such as <p >, and this turns them back into
      // plain <p>.
      return convertedHtml.Replace("<p >", "<p>");
    }

    private static string RemoveMarkupForMatchedAnswers(string html)
    {
      // The hidden separator paragraph becomes a visible paragraph of entities, which the final
      // pass turns into CDATA text.
      return html.Replace("style=\"border: 1px solid black;\"", "").Replace("<p style=\"display: none;\">MATCHED PARTS SEPARATOR</p>", "<p>&lt; &ndash; &gt;</p>");
    }

    private static string ReplaceDivBrH1BlockquoteByP(string html)
    {
      // Matches only tag prefixes, so a tag such as <td class=...> keeps its attributes and only
      // changes its name, while <br> matches only with no attributes or slash.
      return html.Replace("<div", "<p")
        .Replace("</div>", "</p>")
        .Replace("<br>", "<p></p>")
        .Replace("<blockquote", "<p")
        .Replace("</blockquote>", "</p>")
        .Replace("<h1", "<p")
        .Replace("</h1>", "</p>")
        .Replace("<ul", "<p")
        .Replace("</ul>", "</p>")
        .Replace("<li", "<p")
        .Replace("</li>", "</p>")
        .Replace("<table", "<p")
        .Replace("</table>", "</p>")
        .Replace("<tbody", "<p")
        .Replace("</tbody>", "</p>")
        .Replace("<tr", "<p")
        .Replace("</tr>", "</p>")
        .Replace("<td", "<p")
        .Replace("</td>", "</p>");
    }

    /// <summary>
    /// Splits nested paragraphs into siblings by scanning every 'p' character and tracking whether
    /// a p start tag is open. Example: &lt;p&gt;a&lt;p&gt;b&lt;/p&gt;&lt;/p&gt; becomes
    /// &lt;p&gt;a&lt;/p&gt;&lt;p&gt;b&lt;/p&gt;&lt;p&gt;&lt;/p&gt;: the inner start tag closes the
    /// outer one, and the final end tag, now unmatched, gets an empty start tag in front of it.
    /// </summary>
    private static string MakeLinearLayoutP(string html)
    {
      bool isEndTagPrevious = false;
      int pPosition = 0;
      // Self-closing <p/> is expanded first, so the scan sees one start tag and one end tag.
      html = new Regex("<p\\s*\\/>").Replace(html,"<p></p>");
      while (true)
      {
        pPosition = html.IndexOf('p', pPosition);

        if (pPosition == -1)
        {
          break;
        }

        // A 'p' right after '<' is a p start tag, and a second start tag while one is open gets
        // </p> inserted in front of it.
        if (pPosition!=0 && html[pPosition-1] == '<')
        {
          if (isEndTagPrevious)
          {
            html = html.Insert(pPosition-1, "</p>");
            isEndTagPrevious = false;
            // Moves past the inserted </p> so its own 'p' is not scanned again; the next search
            // finds the original start tag, which then counts as the open one.
            pPosition += 2;
          }
          else
          {
            isEndTagPrevious = true;
            pPosition++;
          }
        }
        else if (pPosition != 0 && html[pPosition-1] == '/')
        {
          if (isEndTagPrevious)
          {
            isEndTagPrevious = false;
            pPosition++;
          }
          else
          {
            // An end tag with nothing open gets <p> inserted before its '</'; the jump of 5 clears
            // both the inserted 'p' and the existing one.
            html = html.Insert(pPosition - 2, "<p>");
            pPosition += 5;
          }
        }
        else
        {
          pPosition++;
        }
      }
      return html;
    }

    private static string WrapInPIfMarkupDoesNotBeginWithP(string html)
    {
      return html.Trim().StartsWith("<p") ? html : "<p>" + html + "</p>";
    }

    /// <summary>
    /// Balances p and img tags a second time. The stack never holds more than one entry, because a
    /// start tag pops any open entry before it pushes, so it works as an open or closed flag.
    /// Example: &lt;p&gt;a&lt;p&gt;b&lt;/p&gt; becomes &lt;p&gt;a&lt;/p&gt;&lt;p&gt;b&lt;/p&gt;.
    /// </summary>
    private static string BalancingPhImg(string html)
    {
      var endtagsStack = new Stack<string>();
      var tag = "";
      for (var i = 0; i < html.Length; i++)
      {
        var symbol = html[i];
        if (symbol=='<')
        {
          var isStartTag = true;
          var tagIsWrote = true;
          var index = i+1;
          while (index < html.Length)
          {
            var ch = html[index];
            // Whitespace ends the tag name, so attributes are never added to tag.
            if (Char.IsWhiteSpace(ch))
            {
              tagIsWrote = false;
            }
            else if (ch=='/')
            {
              // Any slash before '>' marks the tag as an end tag, and this includes a self-closing
              // <img/>.
              isStartTag = false;
            }
            else if (ch=='>')
            {
              if (tag=="p" || tag=="img")
              {
                if (isStartTag)
                {
                  // A new p or img start tag while one is open closes the open one with </p>
                  // inserted before this '<'; index moves by the same four characters so it still
                  // points at '>'.
                  if (endtagsStack.Count != 0)
                  {
                      endtagsStack.Pop();
                      html = html.Insert(i, tag == "p" ? "</p>" : "</p>");
                      index += "</p>".Length;
                  }
                  endtagsStack.Push(tag);
                }
                else
                {
                  // An end tag with nothing open gets a start tag: <p> before a p end tag, or a
                  // <p>...</p> wrapper around a closed img.
                  if (endtagsStack.Count==0)
                  {
                      if (tag=="p")
                      {
                          html = html.Insert(i, "<p>");
                          index += 3;
                      }
                      if (tag=="img")
                      {
                          html = html.Insert(i, "<p>");
                          index += 3;
                          html = html.Insert(index+1, "</p>");
                          index += 4;
                      }
                      
                  }
                  else
                  {
                    var endTag = endtagsStack.Peek();
                    if (tag == endTag)
                    {
                        endtagsStack.Pop();
                    }
                    else
                    {
                      // A mismatched end tag, such as </p> after an open img, gets an extra </p>
                      // after it and clears the open entry.
                      html = html.Insert(index + 1, "</p>");
                        index += "</p>".Length;
                      endtagsStack.Pop();
                    }
                  }
                }
              }
              // Resumes the outer scan after '>' and clears the name for the next tag.
              i = index;
              tag = string.Empty;
              break;
            }
            else
            {
              if (tagIsWrote)
                tag += ch.ToString();
            }
            index++;
          }
        }
      }
      
      // Each tag still open at the end is closed by appending </p>.
      if (endtagsStack.Count != 0)
      {
          for (var i = endtagsStack.Count; i > 0; i--)
          {
              endtagsStack.Pop();
              html = html.Insert(html.Length, "</p>");
          }
      }
      return html;
    }

    private static string WrapUlWithP(string html)
    {
      return html.Replace("<ul", "<p><ul").Replace("</ul>", "</ul></p>");
    }

    private static string MoveUlOnTopLevel(string html)
    {
      return html.Replace("<p><ul", "<ul").Replace("</ul></p>", "</ul>");
    }

    private static string HtmlEntityEvaluator(Match match)
    {
      // Wraps the decoded text in CDATA, so characters such as < stay text in the XML output and
      // are not read as markup.
      return match.Success ?
        "<![CDATA[" + HttpUtility.HtmlDecode(match.Value) + "]]>" :
        match.Value;
    }

    private static string DecodeHtmlEntitiesForXml(string html)
    {
      // Matches named lowercase entities only. For example, "&lt;" becomes "<![CDATA[<]]>".
      // Numeric and uppercase entities are left as they are.
      var r = new Regex("(&[a-z]+?;)");
      return r.Replace(html, HtmlEntityEvaluator);
    }
  }
}
