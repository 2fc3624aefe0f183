-- 维护控制台（009）与技术服务设置所读写的核心系统业务参数（va_Params，表见 fx.sql）

-- SYSTEM_MAINTENANCE_PWD：维护密码，TripleDes加密后存储（初始密码 maint123）
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('SYSTEM_MAINTENANCE_PWD','ENrOOZcZfLkyKanXFhOb7g==')
-- TECHNICALSERVICE_DATE_RANGE：技术服务期限“起始日期~截至日期”，TripleDes加密后存储（2026-01-01~2027-12-31）
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('TECHNICALSERVICE_DATE_RANGE','oNgiIkq0aKNx4ta+9JyTIoINDmuLxt2b')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('TECHNICALSERVICE_EXPIRING_NOTEMSG','技术服务即将到期，请及时续约。')
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('TECHNICALSERVICE_EXPIRED_NOTEMSG','技术服务已到期，请联系服务商续约。')
-- TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT：服务到期后的系统行为（0 不限制，1 仅显示提示，2 停止系统运行）
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT','1')
-- TECHNICALSERVICE_CONFIG_PWD：技术服务设置的二级密码，MD5加密后存储（初始密码 tech123）
INSERT INTO va_Params(ConfigKey,ConfigValue) VALUES('TECHNICALSERVICE_CONFIG_PWD','7B591A2A55585E166465A838C28A2C5F')
GO
