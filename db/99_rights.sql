-- Loaded last: the administrator's role (1) holds every page and function that the files before it set up.
insert into A_Role2SystemOperate (RoleID, SystemOperateID)
  select 1, SystemOperateID from A_SystemOperate on conflict do nothing;

-- The page and menu rows of every module are in: new ones take the keys after them.
select setval(pg_get_serial_sequence('a_systemoperate', 'systemoperateid'), max(SystemOperateID)) from A_SystemOperate;
select setval(pg_get_serial_sequence('a_menudictionary', 'menuid'), max(MenuID)) from A_MenuDictionary;
