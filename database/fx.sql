-- 核心系统（PRINENOR.FX.Core.Config.SystemConfig）的业务参数表

-- 业务参数（BizConfig）：SystemConfig.Load 读取下列每一个参数
CREATE TABLE va_Params (
    ConfigKey varchar(100) NOT NULL PRIMARY KEY,
    ConfigValue varchar(2000)
)
GO

-- 业务参数2（BizConfig2）：长文本参数
CREATE TABLE va_Params2 (
    ConfigKey varchar(100) NOT NULL PRIMARY KEY,
    ConfigValue text
)
GO

-- SYSTEM_RUN_MODE：1 正常运行，2、3、4 维护模式；*_ENABLED：1 开启，0 关闭
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('SYSTEM_RUN_MODE','1')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('PORTAL_ENABLED','1')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('MYCENTER_ENABLED','1')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('MEMBER_REG_ENABLED','1')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('SMS_INTERFACE_ID','')
GO
