/*
 * Builds a per-user dashboard page on the first GET: Page_Load sends one batch of eight SELECT
 * statements and hands each result table, by position, to a Create* method. Each of those methods
 * returns an HTML fragment that goes into a server-side div. CreateChart runs its own queries and
 * emits ECharts script for a monthly order line chart and a top-five product pie chart.
 * Calendar1_DayRender flags calendar days that have events, and lnbSaveMemo_Click stores a new
 * memo. Every query and link is scoped by the integer in Session["UserID"], which must be present
 * and numeric or int.Parse throws.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public class Dashboard_Default
    : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Casts the request's Context.Profile to DefaultProfile, so the cast throws if the configured
    /// profile is of another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }


    /// <summary>
    /// Exposes the HttpApplication serving the current request.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }


    /// <summary>
    /// Receives the HTML from CreateAttendance; the other *Div fields below are filled the same way
    /// in Page_Load.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttendanceDiv;

    /// <summary>
    /// Its Text and NavigateUrl are not static; CreateAttendance sets them on every first load,
    /// based on today's latest attendance row.
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink hlAttendance;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DocumentDiv;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AddressDiv;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ForumDiv;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NoticeDiv;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ProcessDiv;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PlanDiv;

    /// <summary>
    /// Each day cell of this calendar goes through Calendar1_DayRender, which adds a flag link on
    /// days with events.
    /// </summary>
    protected global::System.Web.UI.WebControls.Calendar Calendar1;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MemoDiv;

    /// <summary>
    /// Read by lnbSaveMemo_Click; trimmed text that is empty or only whitespace is not saved.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtMemoContent;

    protected global::System.Web.UI.WebControls.LinkButton lnbSaveMemo;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ChartDiv;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this, so after a memo is saved the page redirects to itself to get
        // a fresh GET that rebuilds every panel.
        if (!IsPostBack)
        {
            string ntoday, strwhere, strwhere2;
            DateTime t = DateTime.Now;
            ntoday = t.ToString("yyyy-MM-dd");
            strwhere = "1=1";
            strwhere2 = "1=1";
            // A role power under 100 narrows the counts to the user's own rows. For example, user
            // 7 gets "1=1 and (fk_User=7 or TypeID=1)" for customers (own rows plus TypeID 1 rows)
            // and "1=1 and fk_User=7" for products and orders; 100 or more keeps "1=1", which
            // counts every row.
            if (SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
            {
                strwhere = strwhere + " and (fk_User=" + Session["UserID"].ToString() + " or TypeID=1)";
                strwhere2 = strwhere2 + " and fk_User=" + Session["UserID"].ToString();
            }
            //签到状态
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            // Today's window runs from 00:00:00 to 23:59:59 of the server's current date; "top 1
            // ... order by pk_Attendance desc" keeps only the most recently inserted record.
            strBuilder.Append(" select top 1 * from Attendance_List where fk_User=" + Session["UserID"].ToString() + " and CreateDate>='" + ntoday + " 00:00:00' and CreateDate<='" + ntoday + " 23:59:59' order by pk_Attendance desc");
            strBuilder.Append(" select count(pk_Customer) as TotalCount from Customer_List where " + strwhere);
            strBuilder.Append(" select count(pk_Product) as TotalCount from Product_List where " + strwhere2);
            strBuilder.Append(" select count(pk_Order) as TotalCount from Order_List where " + strwhere2);
            strBuilder.Append(" select top 5 * from View_Notice_Receiver where fk_User=" + Session["UserID"].ToString() + " order by IsTop desc,CreateDate desc");
            strBuilder.Append(" select top 5 * from View_Process_List where fk_User=" + Session["UserID"].ToString() + " and ParentID=0 order by pk_Process desc");
            strBuilder.Append(" select top 5 * from View_Plan_List where fk_User=" + Session["UserID"].ToString() + " order by pk_Plan desc");
            strBuilder.Append(" select top 5 * from Memo_List where TypeID=0 and fk_User=" + Session["UserID"].ToString() + " order by IsStar desc,ModifyDate desc"); //备忘录
            // The batch returns one table per SELECT, in append order, so Tables[0] to Tables[7]
            // below must stay in step with the Append calls above; reordering or inserting a
            // statement shifts every index.
            DataSet ds = SolneLia.Office.Sql.SqlQueryDS(strBuilder.ToString());
            AttendanceDiv.InnerHtml = CreateAttendance(ds.Tables[0]);
            // Table 1 is the Customer_List count, table 2 the Product_List count and table 3 the
            // Order_List count, despite the names of the methods that render them.
            DocumentDiv.InnerHtml = CreateDocument(ds.Tables[1]);
            AddressDiv.InnerHtml = CreateAddress(ds.Tables[2]);
            ForumDiv.InnerHtml = CreateForum(ds.Tables[3]);
            NoticeDiv.InnerHtml = CreateNotice(ds.Tables[4]);
            ProcessDiv.InnerHtml = CreateProcess(ds.Tables[5]);
            PlanDiv.InnerHtml = CreatePlan(ds.Tables[6]);
            MemoDiv.InnerHtml = CreateMemo(ds.Tables[7]);

            // The chart does not use the batch result; CreateChart issues thirteen further queries
            // of its own.
            ChartDiv.InnerHtml = CreateChart();
        }
    }

    /// <summary>
    /// Renders today's attendance time and type name, and sets hlAttendance as a side effect. With
    /// no record the link keeps text "更多" and type=0. If the latest TypeID is "0" it becomes "下班"
    /// with type=1. If TypeID is "1" it becomes "上班" with type=0. Any other TypeID keeps "更多" and
    /// type=0.
    /// </summary>
    private string CreateAttendance(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string irthis = "0";
        hlAttendance.Text = "更多 <i class=\"fa fa-arrow-circle-right\"></i>";
        if (dt.Rows.Count > 0)
        {
            // Only the hour and minute of the stored CreateDate are shown, in 24-hour form.
            strBuilder.Append("<h3>" + DateTime.Parse(dt.Rows[0]["CreateDate"].ToString()).ToString("HH:mm") + "</h3>");
            strBuilder.Append("<p>" + SolneLia.Office.Sys.TypeID.GetTypeName("Attendance_List", dt.Rows[0]["TypeID"].ToString(), "CHS") + "</p>");

            if (dt.Rows[0]["TypeID"].ToString() == "0")
            {
                irthis = "1";
                hlAttendance.Text = "下班 <i class=\"fa fa-arrow-circle-right\"></i>";
            }
            else if (dt.Rows[0]["TypeID"].ToString() == "1")
            {
                hlAttendance.Text = "上班 <i class=\"fa fa-arrow-circle-right\"></i>";
            }
        }
        else
        {
            strBuilder.Append("<h3>未签到</h3>");
            strBuilder.Append("<p>请到考勤管理签到</p>");
        }
        // irthis goes into the query string as "type", telling the attendance edit page which kind
        // of record to offer next.
        hlAttendance.NavigateUrl = "../Attendance/Edit.aspx?active=23,24&type=" + irthis;
        return strBuilder.ToString();
    }

    /// <summary>
    /// Returns one script block that loads echarts.min.js and initialises two charts on elements
    /// with ids chart3 and chart4, which the page markup has to supply. Both charts only count rows
    /// with TypeID=0 that belong to the current user and fall in the current calendar year.
    /// </summary>
    private string CreateChart()
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        // Applied both to Order_List for the monthly counts and to View_Order_Item for the product
        // pie.
        string strWhere = "TypeID=0";
        string strMonthDatas2 = "";

        DateTime nowtime = DateTime.Now;
        strBuilder.Append("<script type=\"text/javascript\" src=\"../js/echarts.min.js\"></script>");
        strBuilder.Append("<script type=\"text/javascript\">");

        strMonthDatas2 = "data: [";
        // One GetResultCount query per month, so twelve round trips. The month is not zero-padded:
        // March gives "yyyy-3-1 00:00:00", which DateTime.Parse accepts before LastDayOfMonth
        // finds the end date.
        for (int m = 1; m < 13; m++)
        {
            string mfirstday = nowtime.ToString("yyyy") + "-" + m.ToString() + "-1 00:00:00";
            DateTime mend = LastDayOfMonth(DateTime.Parse(mfirstday));
            // For February in a leap year this gives "yyyy-02-29 23:59:59", so each month's range
            // is closed at the last second of its last day.
            string mlastday = mend.ToString("yyyy-MM-dd") + " 23:59:59";
            strMonthDatas2 = strMonthDatas2 + SolneLia.Office.Sql.GetResultCount("Order_List", strWhere + " and fk_User=" + Session["UserID"].ToString() + " and CreateDate>='" + mfirstday + "' and CreateDate<='" + mlastday + "'").ToString() + ",";
        }
        // The loop always appends exactly twelve "n," entries, so dropping the last character is
        // always a trailing comma. The result looks like "data: [0,3,5,...]".
        strMonthDatas2 = strMonthDatas2.Substring(0, strMonthDatas2.Length - 1);
        strMonthDatas2 = strMonthDatas2 + "]";

        //pie
        string strChartLabel = "";
        string strChartData = "";
        DateTime dt = DateTime.Now;
        // Takes the five product names ordered most often this year in orders created by the user,
        // counting order-item rows per name.
        DataTable ntable = SolneLia.Office.Sql.SqlQueryDS("select top 5 ProductName,COUNT(*) as Counter from View_Order_Item where " + strWhere + " and CreateDate >='" + dt.Year + "-1-1 00:00:00' and CreateDate <='" + dt.Year + "-12-31 23:59:59' and fk_Order in (select pk_Order from Order_List where fk_User=" + Session["UserID"].ToString() + ") group by ProductName order by Counter desc").Tables[0];
        if (ntable.Rows.Count > 0)
        {
            for (int m = 0; m < ntable.Rows.Count; m++)
            {
                string cname = ntable.Rows[m]["ProductName"].ToString();
                // An empty product name is grouped under the label "其它" so the legend never shows
                // a blank entry.
                if (cname == "")
                {
                    cname = "其它";
                }
                // The name is placed inside single-quoted JavaScript literals below, so quotes and
                // backslashes must be escaped here.
                cname = System.Web.HttpUtility.JavaScriptStringEncode(cname);
                strChartLabel = strChartLabel + "'" + cname + "',";
                strChartData = strChartData + "{ value: " + ntable.Rows[m]["Counter"].ToString() + ", name: '" + cname + "' },";
            }
        }

        // The trailing comma is trimmed only when rows were found. With no rows both strings stay
        // empty, and the legend and pie data become empty arrays "[]", which still render.
        if (strChartLabel.Length > 1 && strChartData.Length > 1)
        {
            strChartLabel = strChartLabel.Substring(0, strChartLabel.Length - 1);
            strChartData = strChartData.Substring(0, strChartData.Length - 1);
        }
        //输出图表
        strBuilder.Append("var dom1 = document.getElementById(\"chart3\");");
        strBuilder.Append("var myChart1 = echarts.init(dom1);");
        strBuilder.Append("var app = {};");
        strBuilder.Append("option = null;");
        strBuilder.Append("option = {");
        strBuilder.Append("title : {");
        strBuilder.Append("text: '年度订单统计',");
        strBuilder.Append("x:'center'");
        strBuilder.Append("},");
        strBuilder.Append("xAxis: {");
        strBuilder.Append("type: 'category',");
        // Twelve fixed category labels line up one-to-one with the twelve monthly counts in
        // strMonthDatas2.
        strBuilder.Append("data: ['1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12']");
        strBuilder.Append("},");
        strBuilder.Append("yAxis: {");
        strBuilder.Append("type: 'value'");
        strBuilder.Append("},");
        strBuilder.Append("series: [{");
        // strMonthDatas2 already carries the "data: [...]" key, so only a comma is added before
        // the next property.
        strBuilder.Append(strMonthDatas2 + ",");
        strBuilder.Append("type: 'line',");
        strBuilder.Append("smooth: true,");
        strBuilder.Append("areaStyle: {}");
        strBuilder.Append("}]");
        strBuilder.Append("};");
        strBuilder.Append(";");
        strBuilder.Append("if (option && typeof option === \"object\") {");
        strBuilder.Append("myChart1.setOption(option, true);");
        strBuilder.Append("}");

        strBuilder.Append("var dom4 = document.getElementById(\"chart4\");");
        strBuilder.Append("var myChart4 = echarts.init(dom4);");
        strBuilder.Append("var app = {};");
        strBuilder.Append("option = null;");
        strBuilder.Append("option = {");
        strBuilder.Append("title : {");
        strBuilder.Append("text: '订单产品统计',");
        strBuilder.Append("x:'center'");
        strBuilder.Append("},");
        strBuilder.Append("tooltip : {");
        strBuilder.Append("trigger: 'item',");
        // ECharts fills {a} with the series name, {b} with the slice name, {c} with the count and
        // {d} with its percentage.
        strBuilder.Append("formatter: \"{a} <br/>{b} : {c} ({d}%)\"");
        strBuilder.Append("},");
        strBuilder.Append("legend: {");
        strBuilder.Append("orient: 'vertical',");
        strBuilder.Append("left: 'left',");
        strBuilder.Append("data: [" + strChartLabel + "]");
        strBuilder.Append("},");
        strBuilder.Append("series : [");
        strBuilder.Append("{");
        strBuilder.Append("name: '订单产品统计',");
        strBuilder.Append("type: 'pie',");
        strBuilder.Append("radius : '55%',");
        strBuilder.Append("center: ['50%', '60%'],");
        strBuilder.Append("data:[");
        strBuilder.Append(strChartData);
        strBuilder.Append("],");
        strBuilder.Append("itemStyle: {");
        strBuilder.Append("emphasis: {");
        strBuilder.Append("shadowBlur: 10,");
        strBuilder.Append("shadowOffsetX: 0,");
        strBuilder.Append("shadowColor: 'rgba(0, 0, 0, 0.5)'");
        strBuilder.Append("}");
        strBuilder.Append("}");
        strBuilder.Append("}");
        strBuilder.Append("]");
        strBuilder.Append("};");
        strBuilder.Append(";");
        strBuilder.Append("if (option && typeof option === \"object\") {");
        strBuilder.Append("myChart4.setOption(option, true);");
        strBuilder.Append("}");


        strBuilder.Append("</script>");
        return strBuilder.ToString();
    }

    /// <summary>
    /// Returns the last day of the month, keeping the time of day. For the 15th of a 30-day month,
    /// AddDays(1 - 15) moves back 14 days to the 1st, AddMonths(1) moves to the 1st of the next
    /// month, and AddDays(-1) lands on the 30th.
    /// </summary>
    private DateTime LastDayOfMonth(DateTime datetime)
    {
        DateTime dt = datetime.AddDays(1 - datetime.Day);
        return dt.AddMonths(1).AddDays(-1);
    }


    /// <summary>
    /// Shows the Customer_List count from table 1; an empty table yields an empty string and the
    /// div stays blank.
    /// </summary>
    private string CreateDocument(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<h3>" + dt.Rows[0]["TotalCount"].ToString() + "</h3>");
            strBuilder.Append("<p>客户管理</p>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Shows the Product_List count from table 2 under the "产品管理" label.
    /// </summary>
    private string CreateAddress(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<h3>" + dt.Rows[0]["TotalCount"].ToString() + "</h3>");
            strBuilder.Append("<p>产品管理</p>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Shows the Order_List count from table 3 under the "订单管理" label.
    /// </summary>
    private string CreateForum(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<h3>" + dt.Rows[0]["TotalCount"].ToString() + "</h3>");
            strBuilder.Append("<p>订单管理</p>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Renders up to five notices received by the user, pinned (IsTop) first. Nothing is written,
    /// not even the header row, when there are none.
    /// </summary>
    private string CreateNotice(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string fpath;

        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<table class=\"table table-hover\">");
            strBuilder.Append("<tr>");
            strBuilder.Append("<th style=\"width:80px\">发布</th>");
            strBuilder.Append("<th style=\"width:100px\">日期</th>");
            strBuilder.Append("<th style=\"width:80px\">状态</th>");
            strBuilder.Append("<th>标题</th>");
            strBuilder.Append("<th style=\"width:50px;\"></th>");
            strBuilder.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The notice key is put in the view link only in the form returned by
                // EncryptString, never as the raw key.
                fpath = SolneLia.Api.Text.Security.EncryptString(dt.Rows[i]["fk_Notice"].ToString());
                string fpathimage = dt.Rows[i]["FilePath"].ToString();
                // The attachment icon appears only for a non-empty FilePath, and that path is also
                // passed through EncryptString before it goes into the Files.aspx link.
                if (fpathimage != "")
                {
                    fpathimage = " <a href=\"../Files.aspx?file=" + SolneLia.Api.Text.Security.EncryptString(fpathimage) + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
                }
                strBuilder.Append("<tr>");
                strBuilder.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["DepartmentName"].ToString()) + "</td>");
                strBuilder.Append("<td>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                strBuilder.Append("<td>" + SolneLia.Office.Sys.StatusID.GetStatusName("Notice_List", dt.Rows[i]["StatusID"].ToString(), "CHS") + "</td>");
                // Description goes into the title attribute through HtmlAttributeEncode, and Title
                // goes into the cell body through HtmlEncode.
                strBuilder.Append("<td title=\"" + System.Web.HttpUtility.HtmlAttributeEncode(dt.Rows[i]["Description"].ToString()) + "\">" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + fpathimage + "</td>");
                strBuilder.Append("<td><a href=\"../Notice/View.aspx?id=" + fpath + "&active=34,37\"><span class=\"btn btn-default\" style=\"padding:2px 5px; font-size:9pt;\"><i class=\"fa fa-search\"></i> 查看</span></a></td>");
                strBuilder.Append("</tr>");
            }
            strBuilder.Append("</table>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Same table layout as CreateNotice, for the user's five newest top-level processes
    /// (ParentID=0), with the type name in the first column and links to the process edit page.
    /// </summary>
    private string CreateProcess(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string fpath;

        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<table class=\"table table-hover\">");
            strBuilder.Append("<tr>");
            strBuilder.Append("<th style=\"width:80px\">类型</th>");
            strBuilder.Append("<th style=\"width:100px\">日期</th>");
            strBuilder.Append("<th style=\"width:80px\">状态</th>");
            strBuilder.Append("<th>标题</th>");
            strBuilder.Append("<th style=\"width:50px;\"></th>");
            strBuilder.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fpath = SolneLia.Api.Text.Security.EncryptString(dt.Rows[i]["pk_Process"].ToString());
                string fpathimage = dt.Rows[i]["FilePath"].ToString();
                if (fpathimage != "")
                {
                    fpathimage = " <a href=\"../Files.aspx?file=" + SolneLia.Api.Text.Security.EncryptString(fpathimage) + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
                }
                strBuilder.Append("<tr>");
                strBuilder.Append("<td>" + SolneLia.Office.Sys.TypeID.GetTypeName("Process_List", dt.Rows[i]["TypeID"].ToString(), "CHS") + "</td>");
                strBuilder.Append("<td>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                strBuilder.Append("<td>" + SolneLia.Office.Sys.StatusID.GetStatusName("Process_List", dt.Rows[i]["StatusID"].ToString(), "CHS") + "</td>");
                strBuilder.Append("<td title=\"" + System.Web.HttpUtility.HtmlAttributeEncode(dt.Rows[i]["Description"].ToString()) + "\">" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + fpathimage + "</td>");
                strBuilder.Append("<td><a href=\"../Process/Edit.aspx?id=" + fpath + "&active=29,30\"><span class=\"btn btn-default\" style=\"padding:2px 5px; font-size:9pt;\"><i class=\"fa fa-search\"></i> 查看</span></a></td>");
                strBuilder.Append("</tr>");
            }
            strBuilder.Append("</table>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Same layout again for the user's five newest plans; the key, type and status lookups all use
    /// "Plan_List".
    /// </summary>
    private string CreatePlan(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string fpath;

        if (dt.Rows.Count > 0)
        {
            strBuilder.Append("<table class=\"table table-hover\">");
            strBuilder.Append("<tr>");
            strBuilder.Append("<th style=\"width:80px\">类型</th>");
            strBuilder.Append("<th style=\"width:100px\">日期</th>");
            strBuilder.Append("<th style=\"width:80px\">状态</th>");
            strBuilder.Append("<th>标题</th>");
            strBuilder.Append("<th style=\"width:50px;\"></th>");
            strBuilder.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fpath = SolneLia.Api.Text.Security.EncryptString(dt.Rows[i]["pk_Plan"].ToString());
                string fpathimage = dt.Rows[i]["FilePath"].ToString();
                if (fpathimage != "")
                {
                    fpathimage = " <a href=\"../Files.aspx?file=" + SolneLia.Api.Text.Security.EncryptString(fpathimage) + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
                }
                strBuilder.Append("<tr>");
                strBuilder.Append("<td>" + SolneLia.Office.Sys.TypeID.GetTypeName("Plan_List", dt.Rows[i]["TypeID"].ToString(), "CHS") + "</td>");
                strBuilder.Append("<td>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                strBuilder.Append("<td>" + SolneLia.Office.Sys.StatusID.GetStatusName("Plan_List", dt.Rows[i]["StatusID"].ToString(), "CHS") + "</td>");
                strBuilder.Append("<td title=\"" + System.Web.HttpUtility.HtmlAttributeEncode(dt.Rows[i]["Description"].ToString()) + "\">" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + fpathimage + "</td>");
                strBuilder.Append("<td><a href=\"../Plan/Edit.aspx?id=" + fpath + "&active=58,59\"><span class=\"btn btn-default\" style=\"padding:2px 5px; font-size:9pt;\"><i class=\"fa fa-search\"></i> 查看</span></a></td>");
                strBuilder.Append("</tr>");
            }
            strBuilder.Append("</table>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Runs once for every day cell the calendar draws, so a month view issues one query per
    /// visible day, including days from neighbouring months. A day is flagged when an event is
    /// owned by the user or lists the user in UserList2, for example "|7|" for user 7, and overlaps
    /// that day: starts by 23:59:59 and ends strictly after 00:00:00. An event ending exactly at
    /// midnight is therefore not flagged on the following day.
    /// </summary>
    protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
    {
        DateTime nDate = e.Day.Date;
        string ToDay = nDate.ToString("yyyy-MM-dd");
        System.Collections.ArrayList param = new System.Collections.ArrayList();
        param.Add(SolneLia.Office.SqlHelper.CreateParameter("@fk_User", Session["UserID"].ToString(), System.Data.SqlDbType.Int));
        DataTable dt = SolneLia.Office.SqlHelper.SqlQueryDS("select * from View_Calendar_List where (fk_User=@fk_User or UserList2 like '%|" + Session["UserID"].ToString() + "|%') and StartDate<='" + ToDay + " 23:59:59' and EndDate>'" + ToDay + " 00:00:00' order by StartDate asc", param).Tables[0];
        if (dt.Rows.Count > 0)
        {
            // Only one flag is added per day, however many events match; the link opens the month
            // calendar rather than a specific event.
            Label lab = new Label();
            lab.Text = "<a href=\"../Calendar/Month.aspx?active=52,55\" style=\"position:absolute; right:5px; top:0; color:#DD4B39;\"><i class=\"fa fa-flag\"></i></a>";
            e.Cell.Controls.Add(lab);
        }
    }

    /// <summary>
    /// Renders the user's up to five memos with TypeID=0, starred first and then newest. The user's
    /// record is loaded once, so every memo shows the same avatar.
    /// </summary>
    private string CreateMemo(DataTable dt)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        if (dt.Rows.Count > 0)
        {
            SolneLia.Office.User.List user;
            user = new SolneLia.Office.User.List();
            user.GetData(int.Parse(Session["UserID"].ToString()));
            string fpathimage = "";
            // An empty ImagePath1 falls back to the static default avatar; otherwise the image is
            // served through Files.aspx with its path passed through EncryptString.
            if (user.ImagePath1 != "")
            {
                fpathimage = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(user.ImagePath1);
            }
            else
            {
                fpathimage = "../Images/user.png";
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strBuilder.Append("<div class=\"item\">");
                strBuilder.Append("<img src=\"" + fpathimage + "\" class=\"online\">");
                strBuilder.Append("<p class=\"message\">");
                strBuilder.Append("<a href=\"../User/Profile.aspx\" class=\"name\">");
                strBuilder.Append("<small class=\"text-muted pull-right\"><i class=\"fa fa-clock-o\"></i> " + DateTime.Parse(dt.Rows[i]["ModifyDate"].ToString()).ToString("yyyy-MM-dd HH:mm") + "</small>");
                // Memos saved from the dashboard have an empty Title, so they show the placeholder
                // "无标题".
                if (dt.Rows[i]["Title"].ToString() != "")
                {
                    strBuilder.Append(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()));
                }else{
                    strBuilder.Append("无标题");
                }
                strBuilder.Append("</a>");
                strBuilder.Append(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Description"].ToString()));
                strBuilder.Append("</p>");
                strBuilder.Append("</div>");
            }
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Inserts a memo for the current user and department and then reloads the page.
    /// Session["DepartmentID"] must also hold an integer, or int.Parse throws before anything is
    /// saved.
    /// </summary>
    protected void lnbSaveMemo_Click(object sender, EventArgs e)
    {
        if (txtMemoContent.Text.Trim() != "")
        {
            SolneLia.Office.Memo.List memo;
            memo = new SolneLia.Office.Memo.List();
            memo.fk_User = int.Parse(Session["UserID"].ToString());
            memo.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            // TypeID 0 matches the TypeID=0 filter of the memo query in Page_Load, so the new memo
            // appears in the dashboard list after the reload.
            memo.TypeID = 0;
            memo.StatusID = 0;
            memo.Title = String.Empty;
            memo.Description = txtMemoContent.Text.Trim();
            memo.ImagePath = String.Empty;
            memo.FilePath = String.Empty;
            memo.UserList = String.Empty;
            memo.DepartmentList = String.Empty;
            memo.RoleList = String.Empty;
            memo.Url = String.Empty;
            memo.IsStar = false;
            memo.Tags = String.Empty;
            memo.fk_Company = 0;
            memo.CreateUser = int.Parse(Session["UserID"].ToString());
            // CreateDate and ModifyDate are assigned as strings from DateTime.Now.ToString(), so
            // their text format follows the server's current culture.
            memo.CreateDate = DateTime.Now.ToString();
            memo.ModifyUser = 0;
            memo.ModifyDate = DateTime.Now.ToString();
            memo.InsertData();

            // Redirecting instead of re-rendering turns the next request into a GET, so the
            // !IsPostBack branch rebuilds every panel with the new memo and the textbox starts
            // empty; a browser refresh then cannot resubmit the memo.
            Response.Redirect("Default.aspx");
        }
    }
}
