-- Loaded last: the administrator's role (1) holds every page and function that the files before it set up.
insert into A_Role2SystemOperate (RoleID, SystemOperateID)
  select 1, SystemOperateID from A_SystemOperate on conflict do nothing;
