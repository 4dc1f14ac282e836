// 个人中心函数

// 站内消息: 回复 (detail.aspx)
function message_reply() {
	location.href = "post.aspx?recvsid=" + $("sendid").value + "&title=" + encodeURIComponent("回复：" + $("title").value);
}

// 站内消息: 打开收件人选择 (post.aspx)
function message_contact() {
	window.open("contact.aspx", "contact", "width=640,height=480,scrollbars=yes");
}

// 收件人选择 (contact.aspx): 已选的 id -> 昵称
var sc_chosen = {};

function contact_load() {
	var p = window.opener;
	if (p && p.document.getElementById("recvsid").value != "") {
		var ids = p.document.getElementById("recvsid").value.split(",");
		var nicks = p.document.getElementById("recvsnick").value.split(",");
		for (var i = 0; i < ids.length; i++) sc_chosen[ids[i]] = nicks[i] || ids[i];
	}
	contact_show();
	get_user_list();
}

function get_user_list() {
	var method = "", radios = document.getElementsByName("method");
	for (var i = 0; i < radios.length; i++) if (radios[i].checked) method = radios[i].value;
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "../../service/ajax_action.aspx?Command=User_Find&method=" + method + "&searchkey=" + encodeURIComponent($("searchkey").value) + "&PageID=" + $("_pageid").value, true);
	xhr.onreadystatechange = function () {
		if (xhr.readyState != 4) return;
		$("_userlist").innerHTML = xhr.responseText;
		var boxes = document.getElementsByName("Recv");
		for (var j = 0; j < boxes.length; j++) boxes[j].checked = sc_chosen[boxes[j].value] != null;
	};
	xhr.send(null);
}

function sc_select_state(box) {
	if (box.checked) sc_chosen[box.value] = box.title;
	else delete sc_chosen[box.value];
	contact_show();
}

function contact_show() {
	var nicks = [];
	for (var id in sc_chosen) nicks.push(sc_chosen[id]);
	$("_chosen").textContent = nicks.join(", ");
}

function contact_done() {
	var ids = [], nicks = [];
	for (var id in sc_chosen) { ids.push(id); nicks.push(sc_chosen[id]); }
	var d = window.opener.document;
	d.getElementById("recvsid").value = ids.join(",");
	d.getElementById("recvsnick").value = nicks.join(",");
	d.getElementById("recvs").value = nicks.join(",");
	window.close();
}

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
