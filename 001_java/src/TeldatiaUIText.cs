/*
 * Builds a TextMesh string from an array of text members, each with its own text, color and line
 * limit. During play, UpdateOnPlane calls SetTextColorAndContent, which rebuilds the text only
 * after a snapshot comparison shows that a member's text or color, or the member count, changed.
 * With isUseColor each member is wrapped in a color tag and passed through
 * TeldatiaGUIManager.SetStringLine; otherwise it goes through Parse, which splits on '#' and the
 * line limit and keeps embedded color tags. The line count from the latest build is kept for
 * GetLineCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// One parsed piece of text: its opening color tag, its content, and whether a line break follows
/// it.
/// </summary>
public class UITextMember
{
    public string colorStr = string.Empty;
    public string content = string.Empty;
    public bool beChangeLine;
    public string assetId = string.Empty;
    public GameObject textObject;
    public bool isOK = false;
}

[Serializable]
public class SimpleTextMember
{
    /// <summary>
    /// Passed to SetStringLine and used by Parse as the characters allowed per line, where 0 or
    /// less means no limit.
    /// </summary>
    public int lineCount = 0;
    public string attentionData = string.Empty;   //属性数据描述
    public Color textColor = Color.black;         //字的颜色 
}

//TextMesh组件
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(TextMesh))]
public class TeldatiaUIText : TeldatiaBasePlane
{
    #region 变量
    public bool isUseColor = true;
    public bool usSpecialWord = false;   //#处理
    /// <summary>
    /// Line count from the most recent build; it is overwritten for each member, so with several
    /// members it reflects the last one.
    /// </summary>
    int line = 1;
    private SimpleTextMember[] tempMember;//用于监听赋值
    [SerializeField]
    private int _textMemberAmount = 1; //属性数量
    public SimpleTextMember[] textMember = { new SimpleTextMember() };  //字体描述数组，因为要动态分配，所以要经过判断
    #endregion

    /// <summary>
    /// true forces a rebuild on the next SetTextColorAndContent call; StartOnPlane sets it.
    /// </summary>
    private bool isChange = true;
    public int textMemberAmount
    {
        get { return _textMemberAmount; }
        // Clamps to at least 1, e.g. 0 or -3 become 1; ReSetTextMember uses this as the new array
        // length.
        set { 
            if(value<1)
            {
                _textMemberAmount = 1;
            }
            else
            {
                _textMemberAmount = value;
            }
        }  //getter/setter控制用户代码输入
    }

    #region 插件实现接口
    public override void StartOnPlane()
    {
        base.StartOnPlane();
        isChange = true;
    }

    public override void UpdateOnPlane()
    {
        base.UpdateOnPlane();
        //只在游戏运行的时候检查属性变化并赋值。
        if(Application.isPlaying)
        {
            // InitTeldatiaGUI instead builds directly through SetTextColorAndContentOnEditor,
            // without the snapshot check.
            SetTextColorAndContent();
        }
    }
    #endregion

    #region 覆盖父类方法
    protected override void InitTeldatiaGUI()
    {
        SetTextColorAndContentOnEditor();
    }
    //重要，用于判断编辑器状态，不能删除
    public override bool isBuildingTexture
    {
        get { return false; }
    }
    #endregion

    #region 非继承方法
    public void SetTextColorAndContentOnEditor()
    {
        string tempTextContent = string.Empty;
        for (int i = 0; i < textMember.Length; i++)
        {
            if (isUseColor)
            {
                // usSpecialWord passes "#" to SetStringLine in place of the member's lineCount.
                if (usSpecialWord == true)
                {
                    tempTextContent += string.Format("<color=#{0}>{1}</color>", ColorConvert.RGBToHex(textMember[i].textColor), TeldatiaGUIManager.Instance.SetStringLine(textMember[i].attentionData,"#",out line));
                }
                else
                {
                    tempTextContent += string.Format("<color=#{0}>{1}</color>",
                   ColorConvert.RGBToHex(textMember[i].textColor),
                   TeldatiaGUIManager.Instance.SetStringLine(textMember[i].attentionData, textMember[i].lineCount, out line)
                    );
                }
               
            }
            else
            {
                List<UITextMember> tempUIText = Parse(textMember[i].attentionData, textMember[i].lineCount,out line);

                foreach (UITextMember temp in tempUIText)
                {
                    if (temp.colorStr != string.Empty)
                    {
                        // Parse emits one piece per character, so each colored character gets its
                        // own opening tag and closing </color>.
                        tempTextContent += string.Format("{0}", temp.colorStr + temp.content + "</color>");
                    }
                    else
                    {
                        tempTextContent += string.Format("{0}", temp.content);
                    }

                    // Breaks come from a '#' or a reached limit in Parse.
                    if (temp.beChangeLine == true)
                    {
                        tempTextContent += "\n";
                    }
                }
            }
        }

        this.GetComponent<TextMesh>().text = tempTextContent;
    }

    //用于实时根据策划的属性变化
    public void SetTextColorAndContent()
    {
        //只有有不一样的才会赋值，如果属性没有变化，会跳过。
        if (isChange)
        {
            isChange = false;
            // The snapshot holds only text and color, so changing lineCount alone does not trigger
            // a rebuild.
            tempMember = new SimpleTextMember[textMember.Length];
            for (int i = 0; i < textMember.Length; i++)//赋值一代
            {
                tempMember[i] = new SimpleTextMember();
                tempMember[i].attentionData = textMember[i].attentionData;
                tempMember[i].textColor = textMember[i].textColor;
            }
            SetTextColorAndContentOnEditor();
        }
        else  //判断是否赋值
        {
            // A change in the number of members since the snapshot also triggers a rebuild.
            for (int i = 0; i < textMember.Length; i++)
            {
                //注意，这里不用判断UITextMember
                if (tempMember.Length != textMember.Length || tempMember[i].attentionData != textMember[i].attentionData || tempMember[i].textColor != textMember[i].textColor)
                {
                    // Length is tested first in the condition, so a grown array short-circuits
                    // before tempMember is indexed past its end; the rebuild itself happens on the
                    // next call.
                    isChange = true;
                    break;
                }
            }
        }
    }

    public int GetLineCount()
    {
        return line;
    }
    #endregion

    //为了动态设置属性个数，采用覆盖原理赋值
    public void ReSetTextMember()
    {
        // Existing members are kept by position, extra slots get new defaults and surplus ones are
        // dropped; e.g. 3 members resized to 5 keep the first 3 and add 2.
        ArrayList tempArray = new ArrayList();

        if(textMember!=null)
        {
            for(int i = 0; i < textMember.Length; i++ )
            {
                tempArray.Add(textMember[i]);
            }
        }
        textMember = new SimpleTextMember[textMemberAmount];
        for (int i = 0; i < textMember.Length; i++)
        {
            if (i < tempArray.Count)
            {
                textMember[i] = tempArray[i] as SimpleTextMember;
            }
            else
            {
                textMember[i] = new SimpleTextMember();
            }
        }
    }

    //解析文字属性
    public List<UITextMember> Parse(string text, int wordLimit, out int lineCount)
    {
        string tempStr;

        string colorStr = string.Empty;
        List<UITextMember> contentList = new List<UITextMember>();
        string assetTag = string.Empty;
        List<string> wordList = new List<string>();
        System.Text.StringBuilder tempString = new System.Text.StringBuilder();
        // Counting starts at one line, and each '#' or reached limit adds one.
        lineCount = 1;
        int tempCount = 0;
        for (int i = 0; i < text.Length; i++)
        {
            switch (text[i])
            {
                case '<':    //颜色处理
                    // A '<' with no '>' after it is treated as an ordinary character.
                    if (text.IndexOf('>', i) < 0)
                    {
                        goto default;
                    }
                    // Takes the whole tag through '>'; any tag other than </color> becomes the
                    // current opening color for the following characters.
                    tempStr = text.Substring(i, text.IndexOf('>', i) - i + 1);
                    if (!tempStr.Equals("</color>"))
                    {
                        colorStr = tempStr;
                    }
                    else
                    {
                        // A closing tag also clears the buffer, which is already empty here
                        // because every character is flushed as soon as it is read.
                        tempString.Remove(0, tempString.Length);
                        colorStr = string.Empty;
                    }
                    // Moves i to the tag's closing '>', and the loop's increment then steps past
                    // it.
                    i = text.IndexOf('>', i + 1);
                    break;
                case '#':  //换行标志
                    // The '#' itself is not output; it emits an empty piece that ends the line.
                    AddUIText(ref contentList, colorStr, lineCount, string.Format("{0}", tempString.ToString()), true, string.Empty);
                    tempString.Remove(0, tempString.Length);
                    tempCount = 0;
                    lineCount++;
                    break;
                default:
                    tempString.Append(text[i]);

                    if (wordLimit > 0)  //是否有限定条件
                    {
                        tempCount++;
                        if (tempCount >= wordLimit)
                        {
                            AddUIText(ref contentList, colorStr, lineCount, string.Format("{0}", tempString.ToString()), true, string.Empty);
                            tempString.Remove(0, tempString.Length);
                            tempCount = 0;
                            lineCount++;
                        }
                        else
                        {
                            AddUIText(ref contentList, colorStr, lineCount, string.Format("{0}", tempString.ToString()), false, string.Empty);
                            tempString.Remove(0, tempString.Length);
                        }
                    }
                    else
                    {
                        AddUIText(ref contentList, colorStr, lineCount, string.Format("{0}", tempString.ToString()), false, string.Empty);
                        tempString.Remove(0, tempString.Length);
                    }
                    break;
            }
        }
        return contentList;
    }
    #region 添加文字分解数据
    public void AddUIText(ref List<UITextMember> tempList, string colorStr, int lineSpace, string content, bool isChangeLine,string assetID)
    {
        UITextMember temp = new UITextMember();
        temp.colorStr = colorStr;
        temp.content = content;
        temp.beChangeLine = isChangeLine;
        temp.assetId = assetID;
        temp.isOK = false;
        tempList.Add(temp);
    }
    #endregion
}
