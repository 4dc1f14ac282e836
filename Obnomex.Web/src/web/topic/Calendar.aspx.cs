/*
 * Renders a month view of topic counts. Page_Load turns syear and smonth into the first day of a
 * month, gets that month's counts from topic.GetCalendar and hands them to MakeCalendar.
 * MakeCalendar reads the same parameters again to draw a Sunday-first grid with links to the
 * neighbouring months and years. Days with topics link to that date's topic list and show the
 * count, and the current day gets its own style.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Topic
{
    public class Calendar : Page
    {
        protected Literal lcCalendar;
        protected Literal luiFooter;
        protected Literal luiTitle;

        private void Page_Load(object sender, EventArgs e)
        {
            Obnomex.Components.Data.Topic topic = new Obnomex.Components.Data.Topic();
            // Missing parameters default to the current year and month, and DateTime.Now is passed
            // as the fallback date.
            DateTime time = Base.toDateTime(Base.toInt(Request.Params["syear"], DateTime.Now.Year) + "-" + Base.toInt(Request.Params["smonth"], DateTime.Now.Month) + "-1", DateTime.Now);
            System.Collections.Hashtable values = topic.GetCalendar(time);
            this.lcCalendar.Text = this.MakeCalendar(values);
            Common.Output_Meta(this.luiTitle, "主题日历", "主题日历");
            Common.Output_Footer(this.luiFooter);
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Builds the whole calendar as one HTML string. The hashtable maps short date strings to
        /// topic counts.
        /// </summary>
        public string MakeCalendar(Hashtable calendar)
        {
            DateTime now = DateTime.Now;
            int year = Base.toInt(Request.Params["syear"], now.Year);
            int month = Base.toInt(Request.Params["smonth"], now.Month);
            // 年份或月份无效时，与 Page_Load 一样显示当前月份
            if (month < 1 || month > 12 || year < 1 || year > 9999) { year = now.Year; month = now.Month; }
            string[] monthNames = new string[] { "", "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月" };
            int[] monthDays = new int[] { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            int todayDay = now.Day;
            int todayMonth = now.Month;
            int todayYear = now.Year;
            // This is the Gregorian leap-year rule: years 2000 and 2024 get a 29-day February,
            // while 1900 gets 28.
            if (((year % 4 == 0) && (year % 100 != 0)) || (year % 400 == 0))
            {
                monthDays[2] = 29;
            }
            int firstWeekDay = 0;
            // The weekday name is mapped to a column index with Sunday as 0, matching the header
            // row. A month that starts on a Thursday gets 4 blank cells before day 1.
            switch (DateTime.Parse("" + year + "-" + month + "-1").DayOfWeek.ToString())
            {
                case "Monday":
                    firstWeekDay = 1;
                    break;
                case "Tuesday":
                    firstWeekDay = 2;
                    break;
                case "Wednesday":
                    firstWeekDay = 3;
                    break;
                case "Thursday":
                    firstWeekDay = 4;
                    break;
                case "Friday":
                    firstWeekDay = 5;
                    break;
                case "Saturday":
                    firstWeekDay = 6;
                    break;
                case "Sunday":
                    firstWeekDay = 0;
                    break;
            }
            // Months wrap across years: month 12 links forward to month 1 of the next year, and
            // month 1 links back to month 12 of the previous year.
            int nextMonth = month + 1;
            int nextYear = year;
            if (nextMonth > 12)
            {
                nextMonth = 1;
                nextYear++;
            }
            int prevMonth = month - 1;
            int prevYear = year;
            if (prevMonth < 1)
            {
                prevMonth = 12;
                prevYear--;
            }
            string html = "<div class=\"calendar\"> ";
            html += "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"select\"> ";
            html += "\t<tr>";
            html += "\t\t<td> 在这里选择要查看的月份或年份 ";
            html += "\t\t<a href=\"calendar.aspx?syear=" + prevYear + "&smonth=" + prevMonth + "\"> ＜</a> <b>" + monthNames[month] + "</b>";
            html += "\t\t<a href=\"calendar.aspx?syear=" + nextYear + "&smonth=" + nextMonth + "\"> ＞</a> &nbsp; ";
            // The year arrows keep the same month and step the year by one.
            html += "\t\t<a href=\"calendar.aspx?syear=" + (year - 1) + "&smonth=" + month + "\"> ＜</a> <b>" + year + " 年</b>";
            html += "\t\t<a href=\"calendar.aspx?syear=" + (year + 1) + "&smonth=" + month + "\"> ＞</a> ";
            html += "\t</tr>";
            html += "</table>";
            html += "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"weeks\">";
            html += "\t<tr>";
            html += "\t\t<td class=\"week\">周期日</td>";
            html += "\t\t<td class=\"day\">星期一</td>";
            html += "\t\t<td class=\"day\">星期二</td>";
            html += "\t\t<td class=\"day\">星期三</td>";
            html += "\t\t<td class=\"day\">星期四</td>";
            html += "\t\t<td class=\"day\">星期五</td>";
            html += "\t\t<td class=\"week\">星期六</td>";
            html += "\t</tr>";
            html += "</table>";
            html += "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"box\">";
            html += "\t<tr>";
            for (int i = 0; i < firstWeekDay; i++)
            {
                html += "\t<td class=\"back\"> &nbsp; </td>";
            }
            int dayNum = 1;
            // Each pass fills one row up to Saturday, and cells past the last day stay blank. For
            // a 29-day month starting on a Thursday, the rows hold days 1-3, 4-10, 11-17, 18-24,
            // then 25-29 followed by two blanks.
            while (dayNum <= monthDays[month])
            {
                for (int weekDay = firstWeekDay; weekDay < 7; weekDay++)
                {
                    if (dayNum <= monthDays[month])
                    {
                        string cssClass = "back";
                        DateTime date = Base.toDateTime(year + "-" + month + "-" + dayNum, DateTime.Now);
                        // Counts are looked up by the date's ToShortDateString text, so
                        // GetCalendar's keys must use that same format. A count of 0 shows the day
                        // as plain text with no link.
                        int count = Base.toInt(calendar[date.ToShortDateString()]);
                        if ((dayNum == todayDay) && (year == todayYear) && (month == todayMonth))
                        {
                            cssClass = "today";
                        }
                        if (count == 0)
                        {
                            html += "\t<td class=\"" + cssClass + "\"> <font>" + dayNum + " 日</font> <br> &nbsp; </td>";
                        }
                        else
                        {
                            // Days with topics use the "day" style, except the current day keeps
                            // "today".
                            if (cssClass != "today")
                            {
                                cssClass = "day";
                            }
                            html += "\t<td class=\"" + cssClass + "\"><a href=\"../../web/topic/date," + date.ToShortDateString() + ".aspx\"> <font>" + dayNum + " 日</font> <br> 主题(" + count + ") </a></td>";
                        }
                    }
                    else
                    {
                        html += "\t<td class=\"back\"> &nbsp; </td>";
                    }
                    // dayNum also advances on blank cells, which pushes it past the month's length
                    // and ends the while loop.
                    dayNum++;
                }
                html += "\t</tr>";
                // A new row opens only while days remain. Resetting firstWeekDay makes every later
                // row start at Sunday.
                if (dayNum <= monthDays[month]) html += "\t<tr>";
                firstWeekDay = 0;
            }
            html += "</table> ";
            html += "</div>";
            return html;
        }
    }
}
