-- 采集器上传的记录 (DBOper.writeDB 写入, GetList/GetBatchNo/ClearBatchNO 读取和清除)
create table data_ams (
    BatchNO text, UserID text, MenuName text, Type text, SN text, NUM text, PRICE text,
    BARCODE text, TIME text, SHIJIAN text, MACHINENO text, WEIYIMA text,
    F1 text, F2 text, F3 text, F4 text, F5 text,
    OTHER1 text, OTHER2 text, OTHER3 text, OTHER4 text, OTHER5 text,
    OTHER6 text, OTHER7 text, OTHER8 text, OTHER9 text, OTHER10 text,
    addTime datetime
);
