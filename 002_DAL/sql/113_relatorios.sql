-- Reports to PDF/text and merge of stored PDFs (issue 13).

-- How a stored file came in; Imprimir.Merge can order the files by it.
alter table arquivo.arquivobinario add column if not exists tipoinclusao int;
