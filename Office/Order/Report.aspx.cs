/*
 * Builds a report for the current year: a row of type filter links, a monthly line chart and a
 * top-five product pie chart drawn with ECharts, a day-by-month count grid, and four summary
 * figures. Every query shares the where field. CreateNav seeds it with either a TypeID condition
 * or 1=1, so CreateNav has to run first. CreateChart, GridBind and GetData add their own date
 * ranges on top of it. Page_Load then appends the whole-year range to the field itself before
 * filling the labels.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia;
using SolneLia.Office;
using SolneLia.Api.Text;

public partial class Order_Report : SolneLia.Api.UI.MyPage
{
    #region 属性

    /// <summary>
    /// Holds the SQL condition shared by every count and sum on the page. It starts without a
    /// leading and, so each later piece is appended after an and.
    /// </summary>
    private string where = "";

    #endregion

    #region 加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            lblNav.Text = CreateNav();

            ChartDiv.InnerHtml = CreateChart();

            GridBind();

            DateTime now = DateTime.Now;


            where += " and CreateDate >='"+now.Year+"-1-1 00:00:00' and CreateDate <='"+now.Year+"-12-31 23:59:59' ";
            Label1.Text = Sql.GetResultCount("Order_List", where).ToString();
            Label2.Text = Sql.GetResultSum("Order_List", "Amount", where).ToString("N0");
            Label3.Text = Sql.GetResultSum("Order_List", "Amount", "StatusID=2 and "+where).ToString("N0");
            Label4.Text = Sql.GetResultCount("Order_List", "StatusID=5 and " + where).ToString();

            this.Title = "订单报表";
        }
    }


    private string CreateNav()
    {
        StringBuilder sb = new StringBuilder();
        
        string defStyle = "";
        string styleType0 = "";
        string styleType1 = "";
        string styleType2 = "";
        string styleType3 = "";
        string styleType4 = "";
        string styleType5 = "";
        string styleType6 = "";
        string orderUrl = "List.aspx";

        int typeId;
        // The type value must parse as an integer to filter. The parsed number goes into the SQL,
        // while the raw string drives the highlight and the list link. Example: type=03 filters on
        // TypeID=3 but matches no case, so no link is highlighted; a non-numeric value falls back
        // to all orders.
        if (Request.QueryString["type"] != null && int.TryParse(Request.QueryString["type"], out typeId))
        {
            where += " TypeID=" + typeId + " ";
            orderUrl += "?type=" + Request.QueryString["type"];

            switch (Request.QueryString["type"])
            {
                case "0":
                    styleType0 = "class=\"label label-warning\"";
                    break;
                case "1":
                    styleType1 = "class=\"label label-warning\"";
                    break;
                case "2":
                    styleType2 = "class=\"label label-warning\"";
                    break;
                case "3":
                    styleType3 = "class=\"label label-warning\"";
                    break;
                case "4":
                    styleType4 = "class=\"label label-warning\"";
                    break;
                case "5":
                    styleType5 = "class=\"label label-warning\"";
                    break;
                case "6":
                    styleType6 = "class=\"label label-warning\"";
                    break;
            }

        }
        else
        {
            where += " 1=1 ";
            // With no usable type, the condition is the always-true 1=1, so the appended and
            // clauses still form valid SQL.
            defStyle = "class=\"label label-warning\"";
        }

        string active = HttpUtility.UrlEncode(Request.QueryString["active"]);

        sb.Append("<a href=\"Report.aspx?active=" + active + "\" " + defStyle + " style=\"margin:0 5px; font-size:12pt; margin-left:10px\">全部</a>");

        sb.Append("<a href=\"Report.aspx?type=0&active=" + active + "\" " + styleType0 + " style=\"margin:0 5px; font-size:12pt\">商品</a>");
        sb.Append("<a href=\"Report.aspx?type=1&active=" + active + "\" " + styleType1 + " style=\"margin:0 5px; font-size:12pt\">快消</a>");
        sb.Append("<a href=\"Report.aspx?type=2&active=" + active + "\" " + styleType2 + " style=\"margin:0 5px; font-size:12pt\">充值</a>");
        sb.Append("<a href=\"Report.aspx?type=3&active=" + active + "\" " + styleType3 + " style=\"margin:0 5px; font-size:12pt\">充次</a>");
        sb.Append("<a href=\"Report.aspx?type=4&active=" + active + "\" " + styleType4 + " style=\"margin:0 5px; font-size:12pt\">计时</a>");
        sb.Append("<a href=\"Report.aspx?type=5&active=" + active + "\" " + styleType5 + " style=\"margin:0 5px; font-size:12pt\">房台</a>");
        sb.Append("<a href=\"Report.aspx?type=6&active=" + active + "\" " + styleType6 + " style=\"margin:0 5px; font-size:12pt\">商城</a>");


        hlOrder.NavigateUrl = orderUrl;

        return sb.ToString();
    }


    private string CreateChart()
    {
        StringBuilder sb = new StringBuilder();

        string chartDataArea = "";

        DateTime now = DateTime.Now;

        sb.Append("<script type=\"text/javascript\" src=\"../js/echarts.min.js\"></script>");

        sb.Append("<script type=\"text/javascript\">");



        chartDataArea = "data: [";
        // One count per month. For i=2 the range runs from YYYY-2-1 00:00:00 to the month's last
        // day at 23:59:59, which LastDayOfMonth finds, so February ends on the 28th or 29th.
        for (int i = 1; i < 13; i++)
        {               
            string sTime = now.ToString("yyyy") + "-" + i.ToString() + "-1 00:00:00";
            
            DateTime day = LastDayOfMonth(DateTime.Parse(sTime));

            string eTime = day.ToString("yyyy-MM-dd") + " 23:59:59";

            chartDataArea += Sql.GetResultCount("Order_List", @where + " and CreateDate>='" + sTime + "' and CreateDate<='" + eTime + "'").ToString() + ",";
        }
        // Drops the trailing comma, giving for example data: [3,0,5,...,1]. The loop always adds
        // twelve values, so there is always a comma to drop.
        chartDataArea = chartDataArea.Substring(0, chartDataArea.Length - 1);
        chartDataArea += "]";


        string xAxis = "";
        string chartData = "";

        DateTime date = DateTime.Now;
        // Returns the five product names with the most item rows for the current year, most
        // frequent first, using the same type condition.
        DataTable dt = Sql.SqlQueryDS("select top 5 ProductName,COUNT(*) as Counter from View_Order_Item where " + @where + " and CreateDate >='" + date.Year + "-1-1 00:00:00' and CreateDate <='" + date.Year + "-12-31 23:59:59' group by ProductName order by Counter desc").Tables[0];
        if (dt.Rows.Count>0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string name = dt.Rows[i]["ProductName"].ToString();
                // Blank product names are grouped under a fallback label. Each name is encoded for
                // JavaScript so that quotes stay inside its single-quoted literal.
                if (name=="") { name = "其它"; }
                name = HttpUtility.JavaScriptStringEncode(name);
                xAxis += "'"+name+"',";
                chartData += "{ value: "+dt.Rows[i]["Counter"].ToString()+", name: '"+name+"' },";
            }
            
        }


        // Trailing commas are stripped only when both lists have entries. With no rows, both stay
        // empty and the legend and pie get empty arrays.
        if(xAxis.Length>1 && chartData.Length>1)
        {
            xAxis = xAxis.Substring(0, xAxis.Length - 1);
            chartData = chartData.Substring(0, chartData.Length - 1);
        }


        sb.Append("var dom1 = document.getElementById(\"chart3\");");
        sb.Append("var myChart1 = echarts.init(dom1);");
        sb.Append("var app = {};");
        sb.Append("option = null;");
        sb.Append("option = {");
        sb.Append("title : {");
        sb.Append("text: '年度订单统计',");
        sb.Append("x:'center'");
        sb.Append("},");
        sb.Append("xAxis: {");
        sb.Append("type: 'category',");
        // The x axis is fixed at the twelve month numbers, matching the twelve values in
        // chartDataArea.
        sb.Append("data: ['1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12']");
        sb.Append("},");
        sb.Append("yAxis: {");
        sb.Append("type: 'value'");
        sb.Append("},");
        sb.Append("series: [{");
        sb.Append(chartDataArea + ",");
        sb.Append("type: 'line',");
        sb.Append("smooth: true,");
        sb.Append("areaStyle: {}");
        sb.Append("}]");
        sb.Append("};");
        sb.Append(";");
        sb.Append("if (option && typeof option === \"object\") {");
        sb.Append("myChart1.setOption(option, true);");
        sb.Append("}");




        // The script targets the elements with ids chart3 and chart4, and it reassigns option for
        // the second chart after the first chart has used it.
        sb.Append("var dom4 = document.getElementById(\"chart4\");");
        sb.Append("var myChart4 = echarts.init(dom4);");
        sb.Append("var app = {};");
        sb.Append("option = null;");
        sb.Append("option = {");
        sb.Append("title : {");
        sb.Append("text: '订单商品统计',");
        sb.Append("x:'center'");
        sb.Append("},");
        sb.Append("tooltip : {");
        sb.Append("trigger: 'item',");
        sb.Append("formatter: \"{a} <br/>{b} : {c} ({d}%)\"");
        sb.Append("},");
        sb.Append("legend: {");
        sb.Append("orient: 'vertical',");
        sb.Append("left: 'left',");
        sb.Append("data: [" + xAxis + "]");
        sb.Append("},");
        sb.Append("series : [");
        sb.Append("{");
        sb.Append("name: '订单商品统计',");
        sb.Append("type: 'pie',");
        sb.Append("radius : '55%',");
        sb.Append("center: ['50%', '60%'],");
        sb.Append("data:[");
        sb.Append(chartData);
        sb.Append("],");
        sb.Append("itemStyle: {");
        sb.Append("emphasis: {");
        sb.Append("shadowBlur: 10,");
        sb.Append("shadowOffsetX: 0,");
        sb.Append("shadowColor: 'rgba(0, 0, 0, 0.5)'");
        sb.Append("}");
        sb.Append("}");
        sb.Append("}");
        sb.Append("]");
        sb.Append("};");
        sb.Append(";");
        sb.Append("if (option && typeof option === \"object\") {");
        sb.Append("myChart4.setOption(option, true);");
        sb.Append("}");



        sb.Append("</script>");

        return sb.ToString();
    }

    #endregion

    #region GridView


    private void GridBind()
    {
        // Columns are cleared and rebuilt on each bind: one day-label column and twelve month
        // columns named M1 to M12, matching the names in GetDT.
        GridView1.Columns.Clear();

        SolneLia.Api.UI.AdminGridView.AddGridColumn(GridView1, "Date", "日期", "", "");
        for (int i = 1; i < 13; i++)
        {
            SolneLia.Api.UI.AdminGridView.AddGridColumn(GridView1, "M" + i.ToString(), i.ToString() + "月", "report", "report");
        }
        GridView1.DataSource = GetDT();
        GridView1.DataBind();
    }

    public DataTable GetDT()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Date");
        for (int i = 1; i < 13; i++)
        {
            dt.Columns.Add("M" + i.ToString());
        }

        // Builds 31 rows by 12 months, and each cell runs its own count query through GetData, 372
        // per bind.
        for (int j = 1; j < 32; j++)
        {
            DataRow dr = dt.NewRow();

            dr["Date"] = j.ToString()+"日";

            for (int i = 1; i < 13; i++)
            {
                dr["M" + i.ToString()] = GetData(i.ToString(), j.ToString());
            }
            dt.Rows.Add(dr);
        }

            return dt;
    }


    private string GetData(string m, string d)
    {
        string quality = string.Empty;

        try
        {
            // Dates that don't exist, such as month 2 day 30 or month 4 day 31, fail to parse and
            // are caught, so those cells show dashes. Zero counts show as blank.
            DateTime date = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + m + "-" + d);

            quality = Sql.GetResultCount("Order_List", @where + " and CreateDate >='" + date.ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate <='" + date.ToString("yyyy-MM-dd") + " 23:59:59'").ToString();

            if (quality=="0")
            {
                quality = "";
            }
        }
        catch
        {
            quality = "-----";
        }

        return quality;
    }


    private DateTime LastDayOfMonth(DateTime datetime)
    {
        // Steps back to day 1, then forward one month and back one day; for example, the 15th of a
        // month lands on that month's last day.
        DateTime firstDayOfMonth = datetime.AddDays(1 - datetime.Day);
        DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
 
        return lastDayOfMonth;
    }
    #endregion

}
