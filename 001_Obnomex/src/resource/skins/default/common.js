// 公共函数
// 色彩选择框（dialog.color.aspx）：把选中的颜色写回打开它的输入框
function do_select_color(color) {
	var box = window.opener ? window.opener.color_box : null;
	if (box) {
		box.value = "#" + color;
		if (box.style.color) box.style.color = box.value;
		else box.style.background = box.value;
	}
	window.close();
}
