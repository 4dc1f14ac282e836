// 日期选择：点日期输入框时在其后显示一个月的日历，点某天写回 yyyy-m-d
var calendar_box = null;
function calendar(box, y, m) {
	var d = new Date(box.value.replace(/-/g, "/"));
	if (isNaN(d)) d = new Date();
	if (y == null) { y = d.getFullYear(); m = d.getMonth(); }
	if (m < 0) { y--; m = 11; }
	if (m > 11) { y++; m = 0; }
	calendar_box = box;
	var div = $("_calendar") || document.createElement("div");
	div.id = "_calendar";
	div.className = "calendar";
	div.style.cssText = "position:absolute;background:#fff;border:1px solid #999;padding:4px;";
	box.parentNode.insertBefore(div, box.nextSibling);
	var html = "<a href=\"javascript:calendar(calendar_box," + y + "," + (m - 1) + ");\">&lt;</a> " + y + "-" + (m + 1) + " <a href=\"javascript:calendar(calendar_box," + y + "," + (m + 1) + ");\">&gt;</a>";
	html += "<table><tr><th>日</th><th>一</th><th>二</th><th>三</th><th>四</th><th>五</th><th>六</th></tr><tr>";
	var first = new Date(y, m, 1).getDay(), days = new Date(y, m + 1, 0).getDate();
	for (var i = 0; i < first; i++) html += "<td></td>";
	for (var n = 1; n <= days; n++) {
		html += "<td><a href=\"javascript:calendar_pick('" + y + "-" + (m + 1) + "-" + n + "');\">" + n + "</a></td>";
		if ((first + n) % 7 == 0) html += "</tr><tr>";
	}
	div.innerHTML = html + "</tr></table>";
	div.style.display = "block";
}
function calendar_pick(date) {
	calendar_box.value = date;
	$("_calendar").style.display = "none";
}
