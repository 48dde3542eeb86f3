#!/bin/bash
# Builds, starts the site (start.sh) on a fresh database and other loopback ports, checks each job with
# curl, and stops what it started. The last line is "N passed, N failed".
cd "$(dirname "$0")/.."
dotnet build -nologo -v q Game.Web.csproj > /dev/null || exit 1
T=$(mktemp -d)
cp -r src "$T/site"
rm -rf "$T/site/App_Data"
sed -i 's/127.0.0.1:8081/127.0.0.1:18081/' "$T/site/Web.config"
SITE="$T/site" PORT=18080 bash start.sh > "$T/start.log" 2>&1 &
STARTED=$!
trap 'kill $STARTED; wait $STARTED; rm -rf "$T"' EXIT
URL=http://127.0.0.1:18080
for i in $(seq 90); do curl -sf -o /dev/null $URL/GetIP.aspx && break; sleep 1; done

pass=0 fail=0
# check NAME ACTUAL EXPECTED...: passes when ACTUAL holds every EXPECTED text
check() {
    local name=$1 actual=$2 expected
    shift 2
    for expected; do
        if [[ "$actual" != *"$expected"* ]]; then fail=$((fail + 1)); echo "FAIL $name: expected '$expected' in: ${actual:0:600}"; return; fi
    done
    pass=$((pass + 1))
}
db() { sqlite3 "$T/site/App_Data/game.db" "$@"; }
# postback URL TARGET ARGUMENT [CURL OPTIONS]: posts the page's form back, as its links do
postback() {
    local page args=() n v
    page=$(curl -s "${@:4}" "$1")
    while read -r n v; do args+=(--data-urlencode "$n=$v"); done < <(grep -oE 'name="__(VIEWSTATE|EVENTVALIDATION)" id="[^"]*" value="[^"]*"' <<< "$page" | sed -E 's/name="([^"]*)".*value="([^"]*)"/\1 \2/')
    curl -s -i "${@:4}" "$1" "${args[@]}" --data-urlencode "__EVENTTARGET=$2" --data-urlencode "__EVENTARGUMENT=$3"
}

check "GetIP answers the caller's address" "$(curl -s $URL/GetIP.aspx)" "127.0.0.1"

# content pages
check "service centre shows the New theme's frame" "$(curl -s $URL/Default.aspx)" "<h1>游戏中心</h1>" '"domain">127.0.0.1' 'class="left"' 'class="footer"'
check "download centre shows the frame" "$(curl -s $URL/New/DownLoadCenter.aspx)" "<h1>游戏中心</h1>" 'class="left"' "/Downsoft.aspx"
check "the client's ad pages answer" "$(for p in ClosePlaza GameFrame GameRoom Platform LogonLogo; do curl -s -o /dev/null -w '%{http_code} ' $URL/ads/$p.aspx; done)" "200 200 200 200 200 "
db "INSERT INTO GameTypeItem VALUES (7, 'Kid''s \"cards\"'), (8, 'Empty'); INSERT INTO GameKindItem VALUES (701, 7, 'K1'), (801, 8, 'K2');
    WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 11)
    INSERT INTO GameRulesInfo (KindID, KindName, ImgRuleUrl, ImgIndexUrl, HelpIntro, HelpRule, ModifyDate) SELECT 700 + i, 'Game' || i, '/r' || i || '.png', '/i' || i || '.png', 'intro' || i, 'rule' || i, '2030-01-' || printf('%02d', i) FROM n;
    UPDATE GameRulesInfo SET Nullity = 1 WHERE KindID IN (711, 801)"
page=$(curl -s $URL/GameIntroduction.aspx)
check "game introductions: live rules, newest first, a page at a time" "$(grep -o 'XID=[0-9]*' <<< "$page" | paste -sd' ')|$page" "XID=710 XID=709 XID=708 XID=707 XID=706 XID=705 XID=704 XID=703 XID=702 XID=701|" "<p>intro10</p>"
check "game introductions: the pager's second page" "$(postback $URL/GameIntroduction.aspx anpPage 2 | grep -o 'XID=[0-9]*' | paste -sd' ')|" "XID=101 XID=102 XID=201|"
check "one game's rules" "$(curl -s "$URL/GameRulesShow.aspx?XID=701")" "Game1_" '<h2 id="title">Game1</h2>' 'src="/r1.png"' "<div>intro1</div>" "<div>rule1</div>" "游戏类型: Kid's"
check "rules of a kind that does not exist" "$(curl -s -w '%{http_code}' "$URL/GameRulesShow.aspx?XID=12345")" '<h2 id="title"></h2>' "</html>"$'\n'"200"
db "INSERT INTO GameIssueInfo (IssueTitle, IssueContent, IssueType, CollectDate) VALUES ('Newest \"one\"', 'news', '1', '2031-01-01'), ('Other type', 'x', '2', '2032-01-01')"
check "news feed: the five newest, as JSON" "$(curl -s $URL/GameIssue3.ashx | python3 -c 'import json, sys; print(*(i["IssueTitle"] for i in json.load(sys.stdin)["issue"]), end="|")')" 'Newest "one" 春节活动 系统维护 幸运转盘 签到活动|'
db "INSERT INTO GamePageItem VALUES (9, '/somewhere.aspx')"
check "game page link redirects" "$(curl -s -o /dev/null -w '%{redirect_url}' "$URL/GamePage.aspx?PageID=9")" "/somewhere.aspx"
check "web service GetGameTypes over form POST, quote escaped" "$(curl -s -d '' $URL/WS/WSPlatform.asmx/GetGameTypes)" "[{'count':'4'},{'n':'棋牌游戏','id':'1'}," "{'n':'"'Kid\u0027s \"cards\"'"','id':'7'},{'n':'Empty','id':'8'}]"
check "web service GetGameImages over SOAP" "$(curl -s -H 'Content-Type: text/xml; charset=utf-8' -H 'SOAPAction: "http://tempuri.org/GetGameImages"' $URL/WS/WSPlatform.asmx -d '<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body><GetGameImages xmlns="http://tempuri.org/"><typeID>7</typeID></GetGameImages></soap:Body></soap:Envelope>')" "<GetGameImagesResult>[{'count':'1'},{'n':'/i1.png',id:'701'}]</GetGameImagesResult>"
check "web service GetGameImages over JSON: a type whose kinds have no help" "$(curl -s -H 'Content-Type: application/json' -d '{"typeID":8}' $URL/WS/WSPlatform.asmx/GetGameImages)" '{"d":"[{\u0027count\u0027:\u00270\u0027}]"}'

# account, verify code and sign-in
J=$T/jar
check "verify code: a picture of the code" "$(curl -s -c $J -o $T/code.jpg -w '%{content_type}' $URL/Tools/VerifyCode.ashx)$(head -c 3 $T/code.jpg | od -An -tx1)$(grep -c VerifyCode $J)" "image/pjpeg ff d8 ff1"
code=$(awk '$6 == "VerifyCode" {print $7}' $J)
register() { curl -s -c $J -b $J $URL/ashx/lotteryRegister.ashx --data-urlencode "accounts=$1" --data-urlencode "nickname=$2" -d "loginPass=$3&conpass=$4&code=$5"; echo -n '|'; }
md5() { printf %s "$1" | md5sum | cut -c1-32 | tr a-f A-F; }
check "register from the client" "$(register player01 玩家一 secret1 secret1 $code)$(grep -c UserTicket $J) $(db "SELECT GameID > 0, LogonPass FROM AccountsInfo WHERE Accounts = 'player01'")" "0|1 1|$(md5 secret1)"
check "register from the client: the rules" "$(register '' n p p $code; register short n p p $code; register player02 '' p p $code; register player02 n '' '' $code; register player02 n p q $code; register player02 n p p ''; register player02 n p p x$code; register player01 n p p $code; register player02 玩家一 p p $code)" \
    "用户名不能为空|用户名长度不能小于6位|昵称不能为空|密码不能为空|两次密码不同|验证码不能为空|验证码输入错误|用户名已存在|昵称已存在|"
rm $J
check "log on from the client" "$(curl -s -c $J "$URL/ashx/ChecklotteryQualification.ashx?UserID=player01&PWD=secret1")$(grep -c UserTicket $J)" "01"
check "log on from the client: empty field, wrong password" "$(curl -s "$URL/ashx/ChecklotteryQualification.ashx?UserID=player01")|$(curl -s "$URL/ashx/ChecklotteryQualification.ashx?UserID=player01&PWD=wrong")" "1|登录失败！"
gameid=$(db "SELECT GameID FROM AccountsInfo WHERE Accounts = 'player01'")
# sign DATE [QUERY]: signs in on DATE, with the query's GameID (player01's by default)
sign() { curl -s -b $J "$URL/test/UserSignControl.aspx?DateTime=$(date -d "$1" +%F)${2-&GameID=$gameid}"; echo -n '|'; }
check "sign in today, then the count" "$(sign today)$(curl -s -b $J $URL/ashx/GetUserSignCount.ashx)" "0*1|1"
check "sign in today: twice, for the login's player whatever GameID is sent; a future, a past and no date" "$(sign today; sign today '&GameID=1'; sign today ''; sign tomorrow; sign yesterday; curl -s -b $J "$URL/test/UserSignControl.aspx?GameID=$gameid")" \
    "3*您今天已经签到过了|3*您今天已经签到过了|3*您今天已经签到过了|1*1|2*1|2*1"
check "sign in today: logged out" "$(curl -s "$URL/test/UserSignControl.aspx?DateTime=$(date +%F)&GameID=$gameid")" "alert('抱歉,请重新登录在进行签到');location.href='/Login.aspx"
db "UPDATE UserSignSystem SET SignDate = date('now', 'localtime', '-3 days'), SignCount = 3"
check "a run of days that continues" "$(curl -s "$URL/ashx/GetUserSignCount.ashx?GameID=$gameid&PWD=x")|$(sign today)" "3|0*4|"
db "UPDATE UserSignSystem SET SignDate = date('now', 'localtime', '-5 days'), SignCount = 2"
check "a run of days that breaks" "$(curl -s "$URL/ashx/GetUserSignCount.ashx?GameID=$gameid&PWD=x")|$(sign today)" "0|0*1|"
check "sign-in count: logged out" "$(curl -s $URL/ashx/GetUserSignCount.ashx)" "0"
check "sign-in page logs in and shows the count and month" "$(curl -s -c $T/jar2 "$URL/test/UserSign.aspx?UserID=$gameid&PWD=$(md5 secret1 | tr A-F a-f)")$(grep -c UserTicket $T/jar2)" \
    '<span id="SignCount">1天</span>' "<span id=\"DateNow\">$(date +%Y年%m月)</span>" "</html>1"
check "sign-in page: a bad login" "$(curl -s "$URL/test/UserSign.aspx?UserID=$gameid&PWD=wrong")" "alert('抱歉,请重新登录在进行签到');location.href='/Login.aspx"
check "user sidebar's exit link logs out" "$(postback $URL/Default.aspx 'user_left$userSidebar$linkExit' '' -b $J | grep -iE '^(Location|Set-Cookie: UserTicket)')" "Location: /login.aspx" "UserTicket=; path=/; expires="

# the roulette, for player01 logged in by the cookie jar $J
userid=$(db "SELECT UserID FROM AccountsInfo WHERE Accounts = 'player01'")
db "INSERT INTO LotteryMoney VALUES ($userid, 25); UPDATE LotteryPrize SET Weight = (PrizeID = 2)"
draw() { curl -s -b $J $URL/Roulette/RouletteReceive.aspx -d toweb=1; echo -n '|'; }
check "roulette draw" "$(draw)$(db "SELECT Integral, PayUserMedal, BeforeUserMedal FROM LotteryMoney JOIN GameLotteryRecord USING (UserID)")" \
    "&login=1&roulette=2&rouletteStr=恭喜您中了小试牛刀奖！<br/>获得幸运豆：100<br/>剩余抽奖次数为:1|15|2|15"
db "UPDATE LotteryPrize SET Weight = (PrizeID = 4)"
check "roulette draw: a member prize grants membership" "$(draw)$(db "SELECT group_concat(MemberOrder || '/' || (date(MemberOverDate) = date('now', 'localtime', '+30 days'))) FROM AccountsMember WHERE UserID = $userid"),$(db "SELECT COUNT(*) FROM RecordGrantMember WHERE UserID = $userid AND MemberDays = 30")" \
    "&login=1&roulette=4&rouletteStr=恭喜您中了大三元奖！<br/>获得奖品为：1<br/>剩余抽奖次数为:0|1/1,2/1,3/1,3"
check "roulette draw: nothing left, logged out" "$(draw)$(curl -s $URL/Roulette/RouletteReceive.aspx -d toweb=1)" "&login=1&roulette=0&rouletteStr=抱歉，您的抽奖次数已用完|&login=0&roulette=0"
db "INSERT INTO GameLotteryRecord (UserID, PayUserMedal, WinScore, BeforeUserMedal) SELECT UserID, 3, 7, 0 FROM GameLotteryRecord, (SELECT 1 UNION SELECT 2 UNION SELECT 3 UNION SELECT 4 UNION SELECT 5) LIMIT 9"
page=$(curl -s -b $J -c $J $URL/Roulette/Default.aspx)
check "roulette page" "$page" '<span id="lblUserName">player01</span>' "<span id=\"lblGameID\">$gameid</span>" '<span id="lblNickName">玩家一</span>' '<span id="lbllotteryCount">5</span>' \
    "3 号奖品: 7 <font color='white'>未兑换</font></p>" '<p>玩家一 抽中 3 号奖品: 7</p>' "__doPostBack('anpPage','2')"
check "roulette page: the records' second page" "$(postback $URL/Roulette/Default.aspx anpPage 2 -b $J -c $J | grep -o '[0-9] 号奖品: [0-9]* [^<]*' | paste -sd,)|" "2 号奖品: 100 已兑换|"
check "roulette page: log in by GameID, a wrong password, logged out, no password" \
    "$(curl -s -c $T/jar3 "$URL/Roulette/Default.aspx?UserID=$gameid&PWD=$(md5 secret1)" | grep -c '<span id="lblUserName">player01')$(grep -c UserTicket $T/jar3)|$(curl -s "$URL/Roulette/Default.aspx?UserID=$gameid&PWD=wrong" | grep -c player01)|$(for q in '' "?UserID=$gameid"; do curl -s $URL/Roulette/Default.aspx$q | grep -c '<span id="noLogin">'; done | paste -sd,)" \
    "11|0|1,1"
check "roulette page: the exit link logs out" "$(postback $URL/Roulette/Default.aspx lblExist '' -b $J | grep -iE '^(Location|Set-Cookie: UserTicket)')" "Location: /Roulette/Default.aspx" "UserTicket=; path=/; expires="

# through the stand-in hosts
check "client download" "$(curl -s -i $URL/Downsoft.aspx | tr -d '\r')" "Content-Disposition: attachment; filename=bravoVelCenter(1).exe" "$(cat "stubs/hosts/Download/bravoVelCenter(1).exe")"
check "game-info relay" "$(curl -s $URL/ashx/test.ashx)" "$(cat stubs/hosts/Get_Game_Info.aspx)"
curl -s -c $J -b $J -o /dev/null $URL/Tools/VerifyCode.ashx
code=$(awk '$6 == "VerifyCode" {print $7}' $J)
web() { curl -s -i -b $J $URL/Register.aspx --data-urlencode "accounts=$1" --data-urlencode "nickname=$2" --data-urlencode "loginPass=$3" --data-urlencode "conpass=$4" -d "code=$5$6" | grep -oE "alert\('[^']*'\)|^Location: .*|^3<"; }
check "register on the site, a password with & + =" "$(web webuser1 网页一 'p&1+2=3' 'p&1+2=3' $code)$(db "SELECT '|' || LogonPass FROM AccountsInfo WHERE Accounts = 'webuser1'")" "Location: /User/UserInfoCenter.aspx?accounts=webuser1&regfirst=1"$'\r'"|$(md5 'p&1+2=3')"
check "register on the site: the rules and the service's answers" "$(web '' n p p $code; web short n p p $code; web webuser2 n p q $code; web webuser2 n p p x$code; web webuser1 n p p $code; web webuser2 网页一 p p $code; web webuser2 n p p $code "&spreader=nobody")" \
    "alert('用户名不能为空!')" "alert('用户名不能低于6位!')" "alert('重复密码错误!')" "alert('验证码错误!')" "alert('帐号已经存在!')" "alert('昵称已经存在!')" "alert('推荐人不存在!')"
key=$(md5 "$(grep -o 'key="Md5Key" value="[^"]*' $T/site/Web.config | cut -d'"' -f4)webuser3pass3127.0.0.1")
check "register on the site, from the client" "$(web webuser3 网页三 pass3 pass3 $code "&from=client&key=$key")$(db "SELECT '|' || Accounts FROM AccountsInfo WHERE NickName = '网页三'")" "3<|webuser3"

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
