<plantName>: life test
---BODY---
Site: <plantName>
Time: <timestamp>
Data acquisition stopped: <dataAcquisitionStatus01>
