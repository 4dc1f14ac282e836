// 个人中心
// 专辑主题管理：载入可加入专辑的主题（页码在 _pageid）
function do_special_mytopic() {
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "../../service/ajax_action.aspx?Command=Topic_Find&PageID=" + $("_pageid").value, true);
	xhr.onreadystatechange = function () {
		if (xhr.readyState == 4 && xhr.status == 200) $("_topics").innerHTML = xhr.responseText;
	};
	xhr.send(null);
}
// 专辑主题管理：把选中的主题写入 topicsid，提交 Special_Topic_Entry
function do_special_entry() {
	var ids = [], boxes = $("_topics").getElementsByTagName("input");
	for (var i = 0; i < boxes.length; i++) if (boxes[i].name == "Topic" && boxes[i].checked) ids.push(boxes[i].value);
	$("topicsid").value = ids.join(",");
	$("Command").value = "Special_Topic_Entry";
	$("Command").form.submit();
}
