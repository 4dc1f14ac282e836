// 后台管理函数
// 后台列表：设定表单的 Command（以及 field 字段的值）后提交；ask 不为空时先确认
function do_manage_command(form, command, field, value, ask) {
	if (ask && !confirm(ask)) return false;
	form.elements["Command"].value = command;
	if (field) form.elements[field].value = value;
	form.submit();
	return false;
}
// 风格设置：打开色彩选择框，选中的颜色写回 box
function do_open_color(box) {
	window.color_box = box;
	window.open("dialog.color.aspx", "dialog_color", "width=300,height=240");
}

// 分类：添加子分类
function do_sort_add_ready(button, parentid) {
	location.href = "sort_detail.aspx?parentid=" + parentid;
}
