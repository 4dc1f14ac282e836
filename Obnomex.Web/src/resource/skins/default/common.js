// 公共函数
// 会员名片：取 ajax_action.aspx?Command=User_Detail 的 HTML，显示在链接旁
function show_user_card(el, uid) {
	var card = $("user_card_" + uid);
	if (!card) {
		card = document.createElement("div");
		card.id = "user_card_" + uid;
		card.className = "user_card";
		card.style.position = "absolute";
		var xhr = new XMLHttpRequest();
		xhr.open("GET", "/web/service/ajax_action.aspx?Command=User_Detail&userid=" + uid, true);
		xhr.onreadystatechange = function() {
			if (xhr.readyState == 4 && xhr.status == 200) card.innerHTML = xhr.responseText;
		};
		xhr.send(null);
	}
	el.parentNode.insertBefore(card, el.nextSibling);
	card.style.display = "block";
}
function hide_user_card(uid) {
	var card = $("user_card_" + uid);
	if (card) card.style.display = "none";
}

// 专辑投票：0 成功，2 已投过，3 未登录，其它为失败
function do_special_judge(specialid, topicid) {
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "../service/ajax_action.aspx?Command=Special_Topic_Jugde&specialid=" + specialid + "&topicid=" + topicid, true);
	xhr.onreadystatechange = function () {
		if (xhr.readyState != 4) return;
		var r = xhr.responseText.replace(/\s/g, "");
		if (r == "0") { alert("恭喜您！投票成功。"); location.reload(); }
		else if (r == "2") alert("对不起！您已经投过票了。");
		else if (r == "3") alert("对不起！您还没有登录，请先登录。");
		else alert("对不起！投票失败。");
	};
	xhr.send(null);
}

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

// 推荐主题：0 成功，2 今天已推荐过，3 自己的主题，4 主题不存在，5 未登录，其它为失败；成功后推荐数加 1
function do_topic_judge(topicid) {
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "/web/service/ajax_action.aspx?Command=Topic_Jugde&topicid=" + topicid, true);
	xhr.onreadystatechange = function () {
		if (xhr.readyState != 4) return;
		var r = xhr.responseText.replace(/\s/g, "");
		if (r == "0") {
			var links = document.getElementsByTagName("a");
			for (var i = 0; i < links.length; i++)
				if (links[i].href == "javascript:do_topic_judge(" + topicid + ");")
					links[i].innerHTML = links[i].innerHTML.replace(/\((\d+)\)/, function (m, n) { return "(" + (parseInt(n, 10) + 1) + ")"; });
			alert("恭喜您！推荐主题成功。");
		}
		else if (r == "2") alert("对不起！您今天已经推荐过此主题了。");
		else if (r == "3") alert("对不起！您不能推荐自己发表的主题。");
		else if (r == "4") alert("对不起！此主题不存在或已被删除。");
		else if (r == "5") alert("对不起！您还没有登录，请先登录。");
		else alert("对不起！推荐主题失败。");
	};
	xhr.send(null);
}
// 作者删除自己的主题或回复：确认后提交 Topic_Delete
function do_topic_delete(parentid, topicid) {
	if (confirm(parentid == 0 ? "确定要删除此主题吗？" : "确定要删除此回复吗？"))
		location.href = "/web/service/topic_action.aspx?Command=Topic_Delete&TopicID=" + topicid;
}
