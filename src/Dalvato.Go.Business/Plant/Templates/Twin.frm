<plantName> - <deviceName>: <alarmName> (<frontName>)
---BODY---
Site: <plantName>
Device: <deviceName>
Alarm: <alarmName>
Time: <timestamp>
State: <frontName>
