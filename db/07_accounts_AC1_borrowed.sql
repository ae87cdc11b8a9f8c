-- Accounts, group AC1: objects of another group (AC2: currencies) that AC1's pages need, until that group's own
-- definition is merged; the merge keeps one definition.

-- A currency's rate to the base currency HK$ (acBZ.dlDBHL), by which the receipt and payment summaries convert;
-- null for a currency acBZ does not hold.
create function funGetDBHL(p_sBZDM text) returns numeric language sql stable as $$
  select dlDBHL from acBZ where sBZDM = p_sBZDM limit 1 $$;
