/*
 * Masks prohibited words in chat text and limits how fast a player may send. On creation it starts
 * a coroutine that downloads the word list, Base64-encoded XML in code page 949, into
 * prohibitWordDictionary; until that finishes the dictionary is empty and masking changes nothing.
 * FilterMsg runs four passes. Each pass keeps a different class of characters, masks matches in
 * that compacted string with '*' in FilterProhibitWord, and maps the stars back onto the full text
 * with RestoreTextFormat, so words split by spaces, symbols or other characters are still found.
 * IsRepeatChat keeps its own counters across calls for the rate limit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using DrareVo.Common;
using System.Xml;

using System;
using System.Security.Cryptography;

public class GameChatFilter : NmSingletonMono<GameChatFilter>
{
    /// <summary>
    /// The number of messages sent within 2 s of the one before that are allowed before
    /// IsRepeatChat starts blocking.
    /// </summary>
    private const int warringLineCount = 3;

    /// <summary>
    /// Keys are normalized words from MakeProhibitWord, and values are the XML attribute names they
    /// came from; only the keys are used for matching.
    /// </summary>
    private Dictionary<string, string> prohibitWordDictionary = new Dictionary<string, string>();

    protected override void OnCreateInstance()
    {
        // The request carries the current local time and an MD5 of that time joined to a fixed
        // suffix. The download gives up after 5 seconds.
        string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmss");
        string keyString = timeStamp + "YOUR_FILTER_KEY_SALT";
        string md5Sum = Md5Sum(keyString);
        string filterUrl = string.Format(GalvelioConfig.Instance.GetGameConfig("url.chat_filter") + "?tStamp={0}&chk_key={1}", timeStamp, md5Sum);
        this.StartCoroutine(ReadFilterFileFromBribevelUrl(filterUrl, 5.0f));
    }

    private long lastTick = 0L;
    private long lastRepeatTick = 0L;

    private int lineCount = 0;

    private bool isLastOverSizeWarning = false;
    public bool IsRepeatChat(string text)
    {
        var curr = DateTime.Now.Ticks;
        // Every second message in a row that has 100 or more characters adds one extra count, so
        // long messages reach the limit sooner.
        if (text.Length >= 100)
        {
            if (isLastOverSizeWarning == true)
            {
                lineCount++;
                isLastOverSizeWarning = false;
            }
            else
            {
                isLastOverSizeWarning = true;
            }
        }
        else
        {
            isLastOverSizeWarning = false;
        }

        // Trace with messages 1 s apart: the first finds lastTick at zero and takes the else
        // branch, the next three raise lineCount to 3 and pass, and the fifth finds lineCount at
        // 3, stamps lastRepeatTick and is blocked. The early return leaves lastTick unchanged, so
        // the 2 s window counts from the last message that was not blocked here.
        if (TimeSpan.FromTicks(curr - lastTick).TotalMilliseconds < 2000.0f)
        {
            if (lineCount >= GameChatFilter.warringLineCount)
            {
                if (lastRepeatTick == 0L)
                {
                    lastRepeatTick = curr;
                }

                ++lineCount;
                return true;
            }

            ++lineCount;
        }
        else
        {
            // Once blocking starts, lineCount stays above the limit until a message comes at least
            // 2 s after lastTick and more than 60 s after lastRepeatTick. Only then is the count
            // reset.
            if (lastRepeatTick != 0L)
            {
                if (TimeSpan.FromTicks(curr - lastRepeatTick).TotalMilliseconds > 60000.0f)
                {
                    lastRepeatTick = 0L;
                    lineCount = 0;
                }
            }
            else if (lineCount > GameChatFilter.warringLineCount)
            {
                lastRepeatTick = curr;
            }
        }

        lastTick = curr;

        return lineCount > GameChatFilter.warringLineCount;
    }

    public string FilterMsg(string text)
    {
        // Pass order: whitespace removed; then only digits, Hangul, Latin letters and three CJK
        // characters kept; then only Hangul syllables and those characters; then only Latin
        // letters. Each pass works on the result of the one before.
        string result = FilterDefaultProhibitWord(text);
        result = FilterSymbolDeletedProhibitWord(result);
        result = FilterCompletionHangeulProhibitWord(result);
        result = FilterEnglishProhibitWord(result);

        return result;
    }

    private string FilterDefaultProhibitWord(string text)
    {
        // Only space, tab and newline are dropped here, so for example 'b a d' is checked as
        // 'bad'.
        string filterIn = text.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty);

        if(filterIn.Length == 0)
        {
            return text;
        }

        string filterOut = FilterProhibitWord(filterIn);

        // 원본에 텍스트 포맷 적용하인/아웃
        return RestoreTextFormat(text, filterIn, filterOut);
    }

    private bool IsSpecificCharacter(char c)
    {
        // 전각문자: '兆', '入', '萬'
        switch (c)
        {
            case '兆':
            case '入':
            case '萬':
                return true;
        }

        return false;
    }

    private string FilterSymbolDeletedProhibitWord(string text)
    {
        StringBuilder filterInSb = new StringBuilder();
        for (int i = 0; i < text.Length; ++i)
        {
            // 숫자
            if (text[i] >= '0' && text[i] <= '9')
            {
                filterInSb.Append(text[i]);
            }
            // 한글 모음 자음 Hangeul Jamo | Hangeul Compatibility Jamo | 한글 음절
            else if (text[i] >= 0xAC00 && text[i] <= 0xD7A3 || text[i] >= 0x3131 && text[i] <= 0x314E || text[i] >= 0x314F && text[i] <= 0x3163 || text[i] >= 'A' && text[i] <= 'Z' || text[i] >= 'a' && text[i] <= 'z')
            {
                filterInSb.Append(text[i]);
            }
            // 예외문자: 전각한자 등
            else if(IsSpecificCharacter(text[i]))
            {
                filterInSb.Append(text[i]);
            }
        }

        // A message containing none of the kept characters is returned as it is.
        if(filterInSb.Length == 0)
        {
            return text;
        }

        string filterIn = filterInSb.ToString();
        string filterOut = FilterProhibitWord(filterIn);

        // 원본에 텍스트 포맷 적용하인/아웃
        return RestoreTextFormat(text, filterIn, filterOut);
    }

    private string FilterHangeulProhibitWord(string text)
    {
        StringBuilder filterInSb = new StringBuilder();
        for (int i = 0; i < text.Length; ++i)
        {
            // 완성형: Hangeul Syllables
            if (text[i] >= 0xAC00 && text[i] <= 0xD7A3)
            {
                filterInSb.Append(text[i]);
            }
            // 자음모음: Hangeul Compatibility Jamo
            else if (text[i] >= 0x3131 && text[i] <= 0x314E || text[i] >= 0x314F && text[i] <= 0x3163)
            {
                filterInSb.Append(text[i]);
            }
            // 예외문자: 전각한자 등
            else if (IsSpecificCharacter(text[i]))
            {
                filterInSb.Append(text[i]);
            }
        }

        if (filterInSb.Length == 0)
        {
            return text;
        }

        string filterIn = filterInSb.ToString();
        string filterOut = FilterProhibitWord(filterIn);

        // 원본에 텍스트 포맷 적용하인/아웃
        return RestoreTextFormat(text, filterIn, filterOut);
    }

    private string FilterCompletionHangeulProhibitWord(string text)
    {
        StringBuilder filterInSb = new StringBuilder();
        for (int i = 0; i < text.Length; ++i)
        {
            // 한글 완성형 음절: Hangeul Syllables
            if (text[i] >= 0xAC00 && text[i] <= 0xD7A3)
            {
                filterInSb.Append(text[i]);
            }
            // 예외문자: 전각한자 등
            else if (IsSpecificCharacter(text[i]))
            {
                filterInSb.Append(text[i]);
            }
        }

        if (filterInSb.Length == 0)
        {
            return text;
        }

        string filterIn = filterInSb.ToString();
        string filterOut = FilterProhibitWord(filterIn);

        // 원본에 텍스트 포맷 적용하인/아웃
        return RestoreTextFormat(text, filterIn, filterOut);
    }

    public string FilterEnglishProhibitWord(string text)
    {
        StringBuilder filterInSb = new StringBuilder();
        for (int i = 0; i < text.Length; ++i)
        {
            // 대문자
            if (text[i] >= 'A' && text[i] <= 'Z')
            {
                filterInSb.Append(text[i]);
            }
            // 소문자
            else if (text[i] >= 'a' && text[i] <= 'z')
            {
                filterInSb.Append(text[i]);
            }
        }

        if (filterInSb.Length == 0)
        {
            return text;
        }

        string filterIn = filterInSb.ToString();
        string filterOut = FilterProhibitWord(filterIn);

        // 원본에 텍스트 포맷 적용하인/아웃
        return RestoreTextFormat(text, filterIn, filterOut);
    }

    public string FilterProhibitWord(string text)
    {
        StringBuilder filterOutSb = new StringBuilder(text);
        // Matches are found in the unchanged text but written to the builder, so every word is
        // matched against the same input, and overlapping hits from different words all get stars.
        // Example with the word 'ab': 'xAbab' becomes 'x****', because matching ignores case and
        // each hit moves pos past the word.
        foreach (string word in prohibitWordDictionary.Keys)
        {
            // Skips empty keys, which would match at every position.
            if (word.Length <= 0) continue;

            int pos = 0;
            while (true)
            {
                pos = text.IndexOf(word, pos, StringComparison.OrdinalIgnoreCase);
                if(pos < 0)
                {
                    break;
                }

                // 별처리
                for(int i = 0; i < word.Length; ++i)
                {
                    filterOutSb[i + pos] = '*';
                }

                pos += word.Length;
            }
        }

        string filterText = filterOutSb.ToString();
        return filterText;
    }

    private string RestoreTextFormat(string originalText, string filterInText, string filterOutText)
    {
        // Equal strings mean nothing was masked, so the original is returned.
        if(filterInText == filterOutText)
        {
            return originalText;
        }

        StringBuilder sb = new StringBuilder(originalText);
        int k = 0;
        // filterInText is the original with some characters removed. Walking the original with k
        // and advancing i only on a matching character therefore pairs each kept character with
        // its place. Example: original 'a b', filterIn 'ab' and filterOut '*b' give '* b'.
        for(int i = 0; i < filterInText.Length && k < originalText.Length; ++k)
        {
            if(k >= originalText.Length)
            {
                break;
            }

            if(filterInText[i] == originalText[k])
            {
                if(filterOutText[i] == '*')
                {
                    sb[k] = '*';
                }

                ++i;
            }
        }

        return sb.ToString();
    }

    private string MakeProhibitWord(string text)
    {
        // List entries lose whitespace and the characters '-', '.' and '|', so they can match text
        // compacted by the passes.
        string filter = text.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty)
            .Replace("-", string.Empty).Replace(".", string.Empty).Replace("|", string.Empty);
        return filter;
    }

    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, 32 in all for the 16-byte MD5.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    public IEnumerator ReadFilterFileFromBribevelUrl(string url, float timeout, Action doneCallback = null)
    {
        WWW www = new WWW(url);
        float elapsedTime = 0.0f;
        Encoding n = Encoding.GetEncoding(949);
        // timeout 값을 넘기지 않는 이상, 응답이 올 때까지 기다림
        while (!www.isDone)
        {
            // The timeout counts frame time while waiting. On timeout or a request error the
            // coroutine ends, leaving the list unchanged and not calling doneCallback.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= timeout)
            {
                yield break;
            }
            yield return null;
        }
        // 응답 시 읽기
        if (!string.IsNullOrEmpty(www.error)) yield break;
        string readxml = n.GetString(Convert.FromBase64String(www.text));
        XmlDocument doc = new XmlDocument();
        // With no resolver set, LoadXml fetches no external resources that the XML refers to.
        doc.XmlResolver = null;
        doc.LoadXml(readxml);
        XmlNodeList filterList = doc.SelectNodes("/root/r");
        foreach (XmlNode info in filterList)
        {
            XmlAttributeCollection attrCol_Name = info.Attributes;
            // Every attribute of each /root/r element adds one word. A word that is already
            // present keeps its first attribute name.
            for (int i = 0; i < attrCol_Name.Count; i++)
            {
                XmlAttribute attr_Name = attrCol_Name[i];
                string name = attr_Name.Name;
                string filterSource = MakeProhibitWord(attr_Name.Value);
                if (!prohibitWordDictionary.ContainsKey(filterSource))
                {
                    prohibitWordDictionary.Add(filterSource, name);
                }
            }
        }
        // 필터 로딩 완료 시, 등록한 함수 호출
        if (doneCallback != null)
        {
            doneCallback();
        }
    }
}
