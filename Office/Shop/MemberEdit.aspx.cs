/*
 * Edits the logged-in member's profile one field at a time. The item query value, 1 to 6, makes
 * the matching table row visible, while every text box is prefilled from the member record on
 * first load. On submit the record is reloaded and each profile field is overwritten from the
 * boxes. These boxes still hold the first-load values unless edited. The browser is then sent to
 * MemberDetail.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Office;
using Member = SolneLia.Office.Member;
using SolneLia.Api.Web;
public partial class Default_MemberEdit : WebUI.Page
{
    public string MainCss;

    #region 初始化
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        Member.List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        //标题
        Title = lblTitle.Text = "编辑用户";
        // As a date input the browser posts yyyy-MM-dd, the same format used when prefilling
        // below, so the value saved on submit keeps that form.
        txtBirthday.Attributes.Add("type", "date");
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["item"] != null)
            {
                // A missing or unknown item value leaves all six rows as the markup declares them.
                switch (Request.QueryString["item"].ToString())
                {
                    case "1":
                        item1.Visible = true;
                        break;
                    case "2":
                        item2.Visible = true;
                        break;
                    case "3":
                        item3.Visible = true;
                        break;
                    case "4":
                        item4.Visible = true;
                        break;
                    case "5":
                        item5.Visible = true;
                        break;
                    case "6":
                        item6.Visible = true;
                        break;
                    default:
                        break;

                }
            }
            SolneLia.Office.Member.List member = new Member.List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));

            txtTrueName.Text = member.FullName;
            txtNickName.Text = member.NickName;

            // DateTime.Parse throws if the stored birthday is not a parseable date; Register
            // stores a full date-time default.
            txtBirthday.Text = DateTime.Parse(member.Birthday).ToString("yyyy-MM-dd");
            txtEmail.Text = member.Email;

            txtAddress.Text = member.Address;
            // Selects the dropdown entry whose value equals the stored Sex number.
            Sql.ddlFindByValue(ddlSex, member.Sex.ToString());
        }
        
    }
    #endregion

    #region 编辑用户

    protected void btnSubmit_Click(object sender, EventArgs e)
    {


        // Only items 1 and 2 are validated; the other fields are saved as typed, empty values
        // included.
        if (Request.QueryString["item"] != null && Request.QueryString["item"].ToString() == "1" && txtTrueName.Text.Trim() == "")
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请填写姓名"); return;
        }

        if (Request.QueryString["item"] != null && Request.QueryString["item"].ToString() == "2" && txtNickName.Text.Trim() == "")
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请填写昵称"); return;
        }

        // Excluding the member's own pk lets an unchanged nickname pass the uniqueness check.
        if (Request.QueryString["item"] != null && Request.QueryString["item"].ToString() == "2" && Sql.IsExist("Member_List", "NickName", txtNickName.Text.Trim(), "pk_Member<>" + Session["Member_UserID"].ToString()))
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "昵称已经存在"); return;
        }

        SolneLia.Office.Member.List member = new SolneLia.Office.Member.List();
        member.GetData(int.Parse(Session["Member_UserID"].ToString()));
        // The same trimmed full name feeds both parts; the false and true flags select which part
        // GetChineseName returns.
        member.FirstName = SolneLia.Office.String.GetChineseName(txtTrueName.Text.Trim(), false);
        member.LastName = SolneLia.Office.String.GetChineseName(txtTrueName.Text.Trim(), true);
        member.FullName = txtTrueName.Text.Trim();
        member.NickName = txtNickName.Text.Trim();

        member.Sex = int.Parse(ddlSex.SelectedValue);
        member.Birthday = txtBirthday.Text.Trim();
        member.Email = txtEmail.Text.Trim();
        member.Address = txtAddress.Text.Trim();
        // The reloaded record keeps its other columns, so only the fields set above change.
        member.UpdateData(member.pk_Member);
        Util.RunScript(this.Page, UpdatePanel1, "window.location.href='MemberDetail.aspx'");
    }


    #endregion
}
