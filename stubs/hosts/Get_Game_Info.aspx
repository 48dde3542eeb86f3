<!-- The game-info page of the stand-in host (stubs/hosts.py): what ashx/test.ashx relays. -->
<html><body><ul><li>斗地主: 在线 128 人</li><li>牛牛: 在线 64 人</li><li>捕鱼: 在线 256 人</li></ul></body></html>
